/*
 * A weighted spawn point. ShouldSpawn rolls against probability, and PickConfig chooses one of the
 * child Configs according to their weights for a level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

public class Spot : MonoBehaviour
{
	public string title;
	public float probability;

	private List<Config> configs;

	public Transform myTransform {
		get ;
		set ;
	}

	private void Awake ()
	{
		myTransform = transform;

		configs = GetComponentsInChildren <Config> ().ToList ();
	}

	public bool ShouldSpawn ()
	{
		// A probability of 0.25 passes about one call in four.
		return UnityEngine.Random.value <= probability;
	}

	public Config PickConfig (string level)
	{
		int total = 0;
		configs.ForEach (c => total += c.GetWeight (level).weight);

		// If every weight is zero, a config is picked uniformly; with no configs at all, Range
		// gives 0 and indexing throws.
		if ( total == 0 )
			return configs [UnityEngine.Random.Range (0, configs.Count)];

		int value = 0;
		// With weights 2 and 3, the total is 5 and pivot is 0 to 4: values 0 to 1 choose the first
		// config and 2 to 4 choose the second.
		int pivot = UnityEngine.Random.Range (0, total);

		foreach (var config in configs) {
			value += config.GetWeight (level).weight;
			if ( pivot < value ) {
				return config;
			}
		}

		return null;
	}

	public Config GetConfig (string title)
	{
		foreach ( var config in configs ) {
			if ( title == config.title )
				return config;
		}

		return null;
	}

	public List<Config> GetConfigs ()
	{
		return configs;
	}
}
