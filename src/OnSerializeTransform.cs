/// <summary>Transform component serialization by PhotonTransformView(2D).</summary>
public enum OnSerializeTransform
{
    /// <summary>Serialize position, ignore rotation and scale.</summary>
    OnlyPosition = 0,
    
    /// <summary>Serialize rotation, ignore position.</summary>
    OnlyRotation = 1,
    
    /// <summary>Serialize scale, ignore position and rotation.</summary>
    OnlyScale = 2,

    /// <summary>Serialize position and rotation, ignore scale.</summary>
    PositionAndRotation = 3,

    /// <summary>Serialize position, roation and scale.</summary>
    All = 4
}
