using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Starts the example afresh for a test, as a new launch of the game with its own saved data,
	/// and plays it as the example's commands do.
	/// </summary>
	public static class Host
	{
		public static string Data;

		/// <summary>
		/// A new launch at scene, with an empty data folder unless data is given.
		/// </summary>
		public static void Launch(string scene, string data = null)
		{
			Engine.Reset();
			// What a new process would start with: no loaded profile and no static handlers.
			foreach (Type type in typeof(Profile).Assembly.GetTypes())
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (typeof(Delegate).IsAssignableFrom(field.FieldType))
						field.SetValue(null, null);
			typeof(Profile).GetField("_data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			Profile.lastSaveTime = 0;
			Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Program.Start(Data, scene);
		}

		public static void Wait(float seconds)
		{
			Program.Wait(seconds);
		}

		public static void Do(params string[] commands)
		{
			foreach (string command in commands)
				Program.Run(command);
		}

		public static T Find<T>() where T : Component
		{
			return (T) UnityEngine.Object.FindObjectOfType(typeof(T));
		}

		public static string Text(string path)
		{
			return GameObject.Find(path).GetComponent<SpriteText>().PlainText;
		}

		public static bool Shows(string text)
		{
			return Program.Show().Any(line => line.Contains(text));
		}
	}
}
