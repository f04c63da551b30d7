/*
 * Holds a titled set of per-level weights and, on Awake, collects the Draw components beneath it,
 * so a Spot can weigh this config by level name and read its draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class Config : MonoBehaviour
{
    public string title;
    public List<Weight> weights;

    private List<Draw> draws;
    private Dictionary<string, Weight> dictionary;

    public List<Draw> Draws
    {
        get { return draws; }
    }

	private void Awake()
	{
        // ToDictionary throws if two weights share a level name, and GetWeight throws
        // KeyNotFoundException for a level that has no entry.
        dictionary = weights.ToDictionary(w => w.level);
        draws = GetComponentsInChildren<Draw>().ToList();
	}

    public Weight GetWeight(string level)
    {
        return dictionary[level];
    }

    [Serializable]
    public class Weight
    {
        public string level;
        public int weight;
    }

}
