using UnityEngine;

// ReSharper disable once CheckNamespace
public class VersionSelector : MonoBehaviour
{
    /// <summary>
    /// Versão da build utilizada.
    /// </summary>
    public GameObject versionPrefab;

    private void Awake()
    {
        // instacia um novo objeto, filho deste gameObject
        var version = (GameObject)Instantiate(versionPrefab);
        // Setting parent after creation keeps the object's world position.
        version.transform.parent = transform;
    }
}
