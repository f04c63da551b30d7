using System;
using System.Collections.Generic;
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
			typeof(RecordPlaque).GetField("viewed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			Profile.lastSaveTime = 0;
			if (data == null && Data != null && Directory.Exists(Data))
				Directory.Delete(Data, true);
			Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			UnityEngine.Random.seed = 1;
			Program.Start(Data, scene);
		}

		/// <summary>
		/// A run past the mission overview, without the tutorial.
		/// </summary>
		public static Character Run()
		{
			Launch("GameScene");
			Profile.RunTutorial = false;
			Do("space");
			return Character.Instance;
		}

		/// <summary>
		/// Puts a stuff of the platforms' kind at distance ahead of the character, on its ground.
		/// </summary>
		public static GameObject Ahead(Environment.Stuff stuff, float distance, float height = 0)
		{
			Vector3 position = Character.Instance.myTransform.position + new Vector3(distance, height, 0);
			return Spawner.Spawn(PlatformController.GetStuff(stuff), position, Quaternion.identity);
		}

		/// <summary>
		/// Brings the flier, on its plane, to 1 before the nearest T that stands on a trunk ahead.
		/// </summary>
		public static T FlyTo<T>() where T : Component
		{
			Transform flier = Character.Instance.myTransform;
			T found = UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>()
				.Where(c => c.transform.parent != null && c.transform.parent.GetComponent<Trunk>() != null && c.transform.position.x > flier.position.x + 1)
				.OrderBy(c => c.transform.position.x).First();
			flier.position = new Vector3(found.transform.position.x - 1, found.transform.position.y, 0);
			return found;
		}

		/// <summary>
		/// Plays the run for seconds, frame by frame, as a player would: jumps at the end of the
		/// ground, jumps again when falling short of the next, and attacks each enemy once it is 1
		/// to 4 ahead. Gives back the enemies attacked.
		/// </summary>
		public static List<Enemy> Play(float seconds)
		{
			List<Enemy> attacked = new List<Enemy>();
			Character character = Character.Instance;
			bool doubled = true;
			float lastY = 0;
			for (float t = 0; t < seconds && character.mode != Character.Mode.Dead; t += Program.FrameTime)
			{
				Vector3 at = character.myTransform.position;
				if (character.mode == Character.Mode.Running)
				{
					bool grounded = character.GetComponent<CharacterController>().isGrounded;
					Enemy enemy = UnityEngine.Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().FirstOrDefault(e => e.alive && !attacked.Contains(e)
						&& e.transform.position.x - at.x >= 1 && e.transform.position.x - at.x <= 4 && Mathf.Abs(e.transform.position.y - at.y) < 2);
					if (enemy != null)
					{
						attacked.Add(enemy);
						Engine.PressKey("right");
					}
					else if (grounded && PlatformController.CurrentPlatform.WorldEnd().x - at.x < 1)
					{
						Engine.PressKey("space");
						doubled = false;
					}
					else if (!grounded && !doubled && at.y < lastY && PlatformController.CurrentPlatform.WorldBegin().x > at.x + 1)
					{
						Engine.PressKey("space");
						doubled = true;
					}
				}
				lastY = at.y;
				Engine.Frame(Program.FrameTime);
			}
			return attacked;
		}

		public static void Wait(float seconds)
		{
			Program.Wait(seconds);
		}

		/// <summary>
		/// Lets the game run until done holds, at most seconds; true if it came to hold.
		/// </summary>
		public static bool Until(Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds; t += Program.FrameTime)
			{
				if (done()) return true;
				Engine.Frame(Program.FrameTime);
			}
			return done();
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
