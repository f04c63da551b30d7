/*
 * Each test starts a run with Host.Run, which hands back the Character, places things ahead with
 * Host.Ahead, presses keys or buttons with Host.Do and lets time pass before reading the
 * character's mode, position and the HUD. Host.Play moves the run on and returns the enemies met,
 * and Host.Until waits for a condition with a limit in seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The run itself: the character on generated platforms, its moves, the levels, the flying form
	/// and the end of a run.
	/// </summary>
	public class RunTests
	{
		[Fact]
		public void TheCharacterRunsOnGeneratedPlatformsAndTheHudCountsTheDistance()
		{
			Character character = Host.Run();
			Host.Wait(2);
			Assert.Equal(Character.Mode.Running, character.mode);
			// Two seconds of running carry the character past x = 15, grounded, with the next
			// platform already made, and the HUD reads TotalDistance followed by " m".
			Assert.True(character.myTransform.position.x > 15);
			Assert.True(character.GetComponent<CharacterController>().isGrounded);
			Assert.NotNull(PlatformController.NextPlatform);
			Assert.Equal(character.TotalDistance + " m", Host.Text("GUICamera/HUD/Distance"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void SpaceJumpsASecondPressDoubleJumpsAndTheCharacterLands()
		{
			Character character = Host.Run();
			int doubleJumps = 0;
			GameManager.OnDoubleJumping += () => doubleJumps++;
			Host.Wait(0.5f);
			// The first jump is above 2 units after 0.3 s; a second press in the air raises
			// exactly one double-jump event and lifts it higher.
			Host.Do("space");
			Host.Wait(0.3f);
			float height = character.myTransform.position.y;
			Assert.True(height > 2);
			Host.Do("space");
			Host.Wait(0.3f);
			Assert.Equal(1, doubleJumps);
			Assert.True(character.myTransform.position.y > height);
			Host.Wait(1.5f);
			Assert.True(character.GetComponent<CharacterController>().isGrounded);
		}

		[Fact]
		public void TheMoveButtonJumpsThroughTheHud()
		{
			Character character = Host.Run();
			Host.Wait(0.5f);
			Host.Do("tap MoveButton");
			Host.Wait(0.2f);
			Assert.True(character.myTransform.position.y > 1);
		}

		[Fact]
		public void AnAttackInReachNeutralizesTheEnemyAndAnEarlyOneDoesNot()
		{
			Host.Run();
			Host.Wait(0.5f);
			Enemy early = Host.Ahead(Environment.Stuff.Enemy, 10).GetComponent<Enemy>();
			// The early press does not neutralize the enemy 10 ahead, and running into it costs a
			// life, 3 to 2.
			Host.Do("right");
			Host.Wait(1.5f);
			Assert.False(early.Neutralized);
			Assert.Equal(2, LifeManager.Instance.lives);

			Character.Skill? skill = null;
			GameManager.OnEnemyNeutralized += s => skill = s;
			Enemy enemy = Host.Ahead(Environment.Stuff.Enemy, 12).GetComponent<Enemy>();
			// After 0.8 s the enemy 12 ahead is in reach, and a plain attack neutralizes it with
			// Skill.None at no cost in lives.
			Host.Wait(0.8f);
			Host.Do("tap AttackButton");
			Host.Wait(0.5f);
			Assert.True(enemy.Neutralized);
			Assert.Equal(Character.Skill.None, skill);
			Assert.Equal(2, LifeManager.Instance.lives);

			// The enemies met after it die to the next attack in reach.
			List<Enemy> met = Host.Play(80);
			Assert.True(met.Count >= 2);
			Assert.All(met, e => Assert.True(e.Neutralized));
		}

		[Fact]
		public void RunningPastALevelsDistanceMovesToTheNextLevelAndSpeedsUp()
		{
			Character character = Host.Run();
			float speed = character.speed.x;
			// A 305-unit jump passes the first level's distance: the level becomes MEDIUM, speed
			// rises by 10%, and the HUD reads a distance in the 300s.
			character.myTransform.position += new Vector3(305, 0, 0);
			Host.Wait(0.1f);
			Assert.Equal(Level.MEDIUM, LevelManager.CurrentLevel.mode);
			Assert.Equal(speed * 1.1f, character.speed.x, 3);
			Assert.StartsWith("30", Host.Text("GUICamera/HUD/Distance"));
		}

		[Fact]
		public void ABlessedStoneTurnsTheCharacterIntoTheFlyingFormAndFallingBelowTheBandBringsItBack()
		{
			Character character = Host.Run();
			Host.Play(15);
			// A blessed stone right ahead starts Transforming, and 1.5 s later the character
			// flies, with trunks in place of platforms.
			Host.Ahead(Environment.Stuff.BlessedStone, 0, 1);
			Host.Wait(0.2f);
			Assert.Equal(Character.Mode.Transforming, character.mode);
			Host.Wait(1.5f);
			Assert.Equal(Character.Mode.Flying, character.mode);
			Assert.True(Host.Find<TrunkController>().enabled);
			Assert.False(Host.Find<PlatformController>().enabled);
			// Each tap of the jump button flaps: the flier rises.
			for (int i = 0; i < 5; i++)
			{
				float y = character.myTransform.position.y;
				Host.Do("tap MoveButton", "wait 0.1");
				Assert.True(character.myTransform.position.y > y);
				Host.Wait(0.4f);
			}
			Assert.Equal(Character.Mode.Flying, character.mode);
			// The camera follows the flight at the spawn band's center plus 0.5 on y.
			Assert.Equal(TrunkController.SpawnBounds.center.y + 0.5f, Camera.main.transform.position.y, 3);
			// What the trunks carry lies on the flier's plane: crossing a crystal scores.
			string score = Host.Text("GUICamera/HUD/Score");
			Host.FlyTo<Pickup>();
			Host.Wait(0.3f);
			Assert.True(int.Parse(Host.Text("GUICamera/HUD/Score")) > int.Parse(score));
			// Within 8 s the flier is running again, with platforms back on.
			Assert.True(Host.Until(() => character.mode == Character.Mode.Running, 8));
			Assert.True(Host.Find<PlatformController>().enabled);
			Assert.False(Host.Find<TrunkController>().enabled);
			// The ground ahead stays after the flight: the runner lives on (running, or flying again
			// after another blessed stone).
			Host.Play(15);
			Assert.NotEqual(Character.Mode.Dead, character.mode);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void FallingIntoAGapEndsTheRunWithTheResults()
		{
			Character character = Host.Run();
			int dead = -1;
			GameManager.OnCharacterDead += distance => dead = distance;
			Assert.True(Host.Until(() => character.mode == Character.Mode.Dead, 15));
			// OnCharacterDead passes the distance reached, over 50 here, and the results load
			// within 3 s.
			Assert.True(dead > 50);
			Host.Wait(3);
			Assert.Equal("ResultsScene", Application.loadedLevelName);
		}

		[Fact]
		public void LosingTheLastLifeEndsTheRun()
		{
			Character character = Host.Run();
			// With one life left, a single enemy hit ends the run.
			LifeManager.Instance.SetLife(1);
			Host.Ahead(Environment.Stuff.Enemy, 3);
			Host.Wait(0.5f);
			Assert.Equal(0, LifeManager.Instance.lives);
			Assert.Equal(Character.Mode.Dead, character.mode);
		}
	}
}
