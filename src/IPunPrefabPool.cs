using UnityEngine;

/// <summary>Pool for instantiation and destruction of networked objects in PUN.</summary>
public interface IPunPrefabPool
{
    /// <summary>Instantiate hook for PUN.</summary>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    /// <summary>Destroy hook for PUN.</summary>
    void Destroy(GameObject gameObject);
}
