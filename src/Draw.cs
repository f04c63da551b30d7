/*
 * Turns the child transforms of this object into placement points for one Stuff type. Awake strips
 * each child's own children, and Positions then reports the children's world positions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class Draw : MonoBehaviour
{
    public Environment.Stuff type;

    private Transform myTransform;

    public Environment.Stuff Type
    {
        get { return type; }
    }

    public List<Vector3> Positions
    {
        get
        {
            // A new list is built on each read, in child order, so a caller can keep or change it
            // without affecting the Draw.
            List<Vector3> result = new List<Vector3>();
            foreach (Transform transform in myTransform)
                result.Add(transform.position);

            return result;
        }

    }

	private void Awake()
	{
        myTransform = transform;

        foreach(Transform trans in myTransform)
        {
            // The children are gathered first and destroyed afterwards, so the inner loop never
            // walks a hierarchy it is changing.
            List<GameObject> children = new List<GameObject>();
            foreach (Transform child in trans)
                children.Add(child.gameObject);
            children.ForEach(c => Destroy(c));
        }
	}
}
