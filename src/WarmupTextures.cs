/*
 * Shows each listed texture on a plane and every spawned lumberjack and tree-climber instance,
 * animating, 10 units ahead of this object's camera on the WarmupTexture layer; after warmupTime
 * seconds it puts skinned meshes on the Enemy layer, deactivates the instances, and destroys the
 * planes and itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarmupTextures : MonoBehaviour
{
    private List<GameObject> list;
    private List<GameObject> planes;
	private Enemy[] enemies;
    public GameObject lumberjack;
    public GameObject treeClimber;
    public Texture[] textures;
    public float warmupTime = 5;

    static WarmupTextures instance;
    /// <summary>
    /// Returns the instance set in Awake, or searches the scene when none is set, and may return
    /// null.
    /// </summary>
    public static WarmupTextures Instance
    {
        get
        {
            if (!instance)
                instance = FindObjectOfType(typeof(WarmupTextures)) as WarmupTextures;

            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        list = new List<GameObject>();
        planes = new List<GameObject>();
    }

    void Start()
    {
        var layerMask = (LayerMask)LayerMask.NameToLayer("WarmupTexture");
		
        // Uses the camera on this same object; every plane and instance shares this one point.
        var pos = camera.transform.position + camera.transform.forward * 10;

        foreach (var texture in textures)
        {
            var plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
            plane.transform.position = pos;
            plane.layer = layerMask;
            plane.renderer.material.mainTexture = texture;
            planes.Add(plane);
        }

		list.AddRange(Spawner.All(lumberjack));
		list.AddRange(Spawner.All(treeClimber));
        foreach (var go in list)
        {
            go.SetActiveRecursively(true);
            go.transform.position = pos;
            var smr = go.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr)
                smr.gameObject.layer = layerMask;

            // Each instance needs an Animation component, since its default clip is played.
            go.animation.Play();
        }

        StartCoroutine(WaitAndDestroy());
    }

    IEnumerator WaitAndDestroy()
    {
        yield return new WaitForSeconds(warmupTime);

        // Skinned meshes go to the Enemy layer, whatever layer they had before.
        var enemyLayer = (LayerMask)LayerMask.NameToLayer("Enemy");
        foreach (var go in list)
        {
            var smr = go.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr)
                smr.gameObject.layer = enemyLayer;

			go.SetActiveRecursively(false);
        }

        foreach (GameObject o in planes)
            Destroy(o);

        Destroy(gameObject);
    }
}
