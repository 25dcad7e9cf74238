/// <summary>Affects Rigidbody serialization by PhotonRigidbodyView.</summary>
public enum OnSerializeRigidBody
{
    /// <summary>Sends only velocity.</summary>
    OnlyVelocity = 0,
    
    /// <summary>Sends only angularVelocity.</summary>
    OnlyAngularVelocity = 1,
    
    /// <summary>Sends velocity and angularVelocity.</summary>
    All = 2
}
