/*
 * Drives whole runs through Host and checks the game's static state, HUD texts and saved profile
 * after each step. Most tests either call Host.Run or launch GameScene and press space, which the
 * first test shows is what leaves the paused missions panel and starts play. Tests that want no
 * tutorial set Profile.RunTutorial to false right after launching, and Own fills the inventory
 * directly. Counters are attached to GameManager's static events before the action they count, and
 * the longer tests end by asserting Engine.Exceptions is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The rest of a run: the start, pickups, enemies, equipment, consumables, death, pause and
	/// help, the HUD and the tutorial.
	/// </summary>
	public class GameTests
	{
		/// <summary>
		/// Sets the owned count on the inventory's entry itself, so a test can own consumables
		/// without coins or the store.
		/// </summary>
		static void Own(ItemData.ItemGroup group, int count)
		{
			InventoryDispatcher.ConsumableByType(group).count = count;
		}

		[Fact]
		public void TheMissionOverviewPausesShowsTheActiveMissionsAndSpacePlays()
		{
			Host.Launch("GameScene");
			Host.Wait(0.1f);
			// A fresh launch opens paused, with time stopped, until the missions panel is
			// dismissed.
			Assert.True(GameManager.isPaused());
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("Double Jumper 1", Host.Text("GUICamera/MissionsPanel/Mission1/Title"));
			Assert.Equal("Such A Good Soul 1", Host.Text("GUICamera/MissionsPanel/Mission3/Title"));
			// Space both unpauses and counts a play, so PlayAmount reads 1; the tutorial runs
			// because nothing turned Profile.RunTutorial off.
			Host.Do("space");
			Assert.False(GameManager.isPaused());
			Assert.Equal(1UL, Profile.PlayAmount);
			Assert.False(Host.Shows("MissionsPanel"));
			Assert.True(Tutorial.Running);
		}

		[Fact]
		public void CrystalsAddTheirScoreToTheHud()
		{
			Host.Run();
			// The two crystals together are expected to score 6, in both the HUD label and
			// GameResult.Score.
			Host.Ahead(Environment.Stuff.Energy, 2, 1);
			Host.Ahead(Environment.Stuff.EnergyBonus, 4, 1);
			Host.Wait(0.5f);
			Assert.Equal("6", Host.Text("GUICamera/HUD/Score"));
			Assert.Equal(6, GameResult.Score);
		}

		[Fact]
		public void APowerUpStartsNaturesEssenceWhoseTouchNeutralizesEnemiesUntilItRunsOut()
		{
			Character character = Host.Run();
			// Speed is read before the power-up so both the boost and its end can be compared
			// against it.
			float speed = character.RunningSpeed.x;
			Host.Ahead(Environment.Stuff.PowerUp, 1, 1);
			Host.Wait(0.2f);
			Assert.True(AvatarChangesManager.NaturesEssenceEnabled());
			Assert.True(character.RunningSpeed.x > speed);
			Assert.True(NaturesTouch.Instance.Using);
			Character.Skill? skill = null;
			// Records the skill reported for a neutralization; it stays null if none happens.
			GameManager.OnEnemyNeutralized += s => skill = s;
			Host.Ahead(Environment.Stuff.Enemy, 3);
			Host.Wait(0.5f);
			Assert.Equal(Character.Skill.NatureEssence, skill);
			// Lives still at 3 show the touch cost no life.
			Assert.Equal(3, LifeManager.Instance.lives);
			// Restarting the effect with a 0.5 s length lets the test watch it run out within the
			// 0.6 s wait.
			AvatarChangesManager.EnableNaturesEssence(0.5f);
			Host.Wait(0.6f);
			Assert.False(AvatarChangesManager.NaturesEssenceEnabled());
			// Speed must come back to the value read before the power-up, within three decimals.
			Assert.Equal(speed, character.RunningSpeed.x, 3);
		}

		[Fact]
		public void ARandomEquipPickupEquipsTheNextItemInTurnAndShowsIt()
		{
			Host.Run();
			Host.Ahead(Environment.Stuff.RandomEquip, 1, 1);
			Host.Wait(0.2f);
			// The first pickup sets LastRandomEquipPicked to 1 and equips the glove, and the
			// second gives the mask, so pickups go through the items in turn.
			Assert.Equal(1, Profile.LastRandomEquipPicked);
			Assert.Equal(ItemData.ItemGroup.Glove, AvatarChangesManager.CurrentEquip);
			Assert.True(RandomEquipInfo.Instance.showing);
			Assert.True(GameManager.isPaused());
			Assert.Equal("You got the glove!", Host.Text("GUICamera/RandomEquipInfo/RandomEquipTexts/RandomEquipTitle"));
			// The info popup keeps the game paused; the 3.2 s wait outlasts it and play resumes.
			Host.Wait(3.2f);
			Assert.False(GameManager.isPaused());
			Host.Ahead(Environment.Stuff.RandomEquip, 1, 1);
			Host.Wait(0.2f);
			Assert.Equal(ItemData.ItemGroup.Mask, AvatarChangesManager.CurrentEquip);
		}

		[Fact]
		public void AnEnemyCostsTheRunnerALifeAndTheFlyerItsWingsAndAPassedOneCountsAsEvaded()
		{
			Character character = Host.Run();
			int evaded = 0;
			GameManager.OnEnemyEvaded += () => evaded++;
			Host.Wait(0.5f);
			// Run into with no input, the enemy 12 ahead takes lives from 3 to 2, turns the third
			// life label to "-", and is not counted as evaded.
			Host.Ahead(Environment.Stuff.Enemy, 12);
			Host.Wait(1.5f);
			Assert.Equal(2, LifeManager.Instance.lives);
			Assert.Equal("-", Host.Text("GUICamera/HUD/Wood/Life3/Label"));
			Assert.Equal(0, evaded);
			Host.Ahead(Environment.Stuff.Enemy, 6);
			// Jumping a quarter second after an enemy is placed 6 ahead clears it: evaded becomes
			// 1 and lives stay at 2.
			Host.Do("wait 0.25", "space", "wait 1");
			Assert.Equal(1, evaded);
			Assert.Equal(2, LifeManager.Instance.lives);

			// Calling BlessedStonePicked directly starts the change to the flying form, given up
			// to 3 s.
			GameManager.BlessedStonePicked();
			Assert.True(Host.Until(() => character.mode == Character.Mode.Flying, 3));
			Host.Wait(0.3f);
			// Hit in flight, the flier drops back to Transforming instead of losing a life, so
			// lives stay at 2.
			Host.FlyTo<Enemy>();
			Host.Wait(0.1f);
			Assert.Equal(Character.Mode.Transforming, character.mode);
			Assert.Equal(2, LifeManager.Instance.lives);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheEquippedMaskIsWornWithTheGloveAndMakesPickupsGlow()
		{
			Host.Launch("StartMenuScene");
			// With the starting coins the mask cannot be bought; 600 coins are enough.
			Assert.True(ItemStore.BuyEquipment(ItemData.ItemGroup.Mask, 1) == false);
			Profile.TotalCoins = 600;
			Assert.True(ItemStore.BuyEquipment(ItemData.ItemGroup.Mask, 1));
			// The purchase equips the mask, so the next game shows it worn with the glove while
			// the amulet stays hidden, and the glow material takes the mask's new color.
			Engine.LoadScene("GameScene");
			Host.Wait(0.1f);
			TribalMask mask = Host.Find<TribalMask>();
			Assert.Equal(ItemData.ItemGroup.Mask, AvatarChangesManager.CurrentEquip);
			Assert.True(mask.gameObject.active);
			Assert.True(AvatarChangesManager.Instance.GetEquipInGame(ItemData.ItemGroup.Glove).gameObject.active);
			Assert.False(AvatarChangesManager.Instance.GetEquipInGame(ItemData.ItemGroup.Amulet).gameObject.active);
			Assert.Equal(mask.newGlowColor, mask.glowMaterial.color);
		}

		[Fact]
		public void OwnedConsumablesShowAndEachUseCountsDownAndTakesEffect()
		{
			Host.Launch("GameScene");
			// Turned off after launch so space goes straight into the run without the tutorial.
			Profile.RunTutorial = false;
			Own(ItemData.ItemGroup.ExtraLife, 2);
			Own(ItemData.ItemGroup.Boost1, 1);
			Own(ItemData.ItemGroup.Fairy, 1);
			Host.Do("space");
			Host.Wait(0.5f);
			// Only owned consumables get a counter: ExtraLife shows 2, and Boost2, owned none,
			// shows no counter.
			Assert.True(Host.Shows("ExtraLifeCount: 2"));
			Assert.False(Host.Shows("Boost2Count"));
			Assert.True(LifeManager.Instance.HasContinue());
			// One extra life takes lives to 5 and its owned count from 2 to 1.
			Host.Do("tap ExtraLifeButton");
			Assert.Equal(5, LifeManager.Instance.lives);
			Assert.Equal(1, InventoryDispatcher.ConsumableByType(ItemData.ItemGroup.ExtraLife).count);
			// Boost1 starts StartingBoost in comet form; within 5 s the character is running again
			// and past x = 100.
			Host.Do("tap Boost1Button");
			Assert.Equal(Character.Mode.StartingBoost, Character.Instance.mode);
			Assert.True(Character.Instance.CometMode);
			Assert.True(Host.Until(() => Character.Instance.mode == Character.Mode.Running, 5));
			Assert.True(Character.Instance.myTransform.position.x > 100);

			// Relaunching over Host.Data reloads the saved inventory, so the spent ExtraLife and
			// Boost1 stay spent.
			Host.Launch("StartMenuScene", Host.Data);
			Host.Wait(0.1f);
			Assert.Equal(1, InventoryDispatcher.ConsumableByType(ItemData.ItemGroup.ExtraLife).count);
			Assert.Equal(0, InventoryDispatcher.ConsumableByType(ItemData.ItemGroup.Boost1).count);

			// A key uses its item as the item's button does, and does nothing when none is owned.
			Host.Launch("GameScene");
			Profile.RunTutorial = false;
			Own(ItemData.ItemGroup.Boost2, 1);
			// Only Boost2 is owned, so f1 and f2 leave lives at 3 and the mode Running, while f3
			// starts the boost and spends the single Boost2.
			Host.Do("space", "wait 0.5", "f1", "f2");
			Assert.Equal(3, LifeManager.Instance.lives);
			Assert.Equal(Character.Mode.Running, Character.Instance.mode);
			Host.Do("f3");
			Assert.Equal(Character.Mode.StartingBoost, Character.Instance.mode);
			Assert.Equal(0, InventoryDispatcher.ConsumableByType(ItemData.ItemGroup.Boost2).count);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void WithAFairyDeathOffersToContinueYesRevivesAndNoGoesToTheResults()
		{
			Host.Launch("GameScene");
			Profile.RunTutorial = false;
			Own(ItemData.ItemGroup.Fairy, 2);
			Host.Do("space");
			Character character = Character.Instance;
			Assert.Equal("fairy", Host.Text("GUICamera/HUD/ContinueFairy/Label"));
			// Left without input the runner dies; up to 15 s are allowed for the continue offer,
			// which pauses the game.
			Assert.True(Host.Until(() => Host.Shows("Use a fairy to continue?"), 15));
			Assert.True(GameManager.isPaused());
			// Keypad Enter belongs to the pause popup only: the offer stays.
			Host.Do("enter");
			Assert.True(GameManager.isPaused());
			// Yes revives to Running with 3 lives under Nature's Essence and spends one of the two
			// fairies.
			Host.Do("tap Yes");
			Assert.Equal(Character.Mode.Running, character.mode);
			Assert.Equal(3, LifeManager.Instance.lives);
			Assert.True(AvatarChangesManager.NaturesEssenceEnabled());
			Assert.Equal(1, InventoryDispatcher.ConsumableByType(ItemData.ItemGroup.Fairy).count);
			// The HUD marks the continue used though one fairy is left, and the next death goes on
			// to the results within 5 s instead of asking again.
			Assert.Equal("-", Host.Text("GUICamera/HUD/ContinueFairy/Label"));
			Assert.True(Host.Until(() => character.mode == Character.Mode.Dead, 20));
			Assert.True(Host.Until(() => Application.loadedLevelName == "ResultsScene", 5));
		}

		[Fact]
		public void EscapePausesBehindThePopupSpaceResumesAndQuitGoesToTheMenu()
		{
			Host.Run();
			// Escape pauses and disables the move button's collider, so taps on the HUD under the
			// popup do nothing until resuming turns it back on.
			Host.Do("escape");
			Assert.True(GameManager.isPaused());
			Assert.False(GameObject.Find("GUICamera/HUD/MoveButton").GetComponent<BoxCollider>().enabled);
			Host.Wait(0.1f);
			Assert.True(Host.Shows("PausePopup/Resume/Label: Resume"));
			Host.Do("space");
			Assert.False(GameManager.isPaused());
			Assert.True(GameObject.Find("GUICamera/HUD/MoveButton").GetComponent<BoxCollider>().enabled);
			// Going to the background pauses the same way as escape.
			Host.Do("background");
			Assert.True(GameManager.isPaused());
			// Paused while running, Help shows the terrain page and not the flying one.
			Host.Do("tap Help", "wait 0.1");
			Assert.True(Host.Shows("HelpPopup/terrainHelp"));
			Assert.False(Host.Shows("HelpPopup/flyHelp"));
			// Kept so the test can see that Retry replaced this GameManager and brought the
			// missions panel back.
			GameManager run = Host.Find<GameManager>();
			Host.Do("tap HelpBack", "tap Retry");
			Host.Wait(0.1f);
			Assert.True(run == null);
			Assert.True(Host.Shows("MissionsPanel"));
			// Quit must also put Time.timeScale back to 1 after the pause set it to 0.
			Host.Do("space", "escape", "tap Quit");
			Assert.Equal("StartMenuScene", Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void TheBestRunPlaqueIsPlacedOnceAtTheBestRun()
		{
			Host.Launch("StartMenuScene");
			// An 80 m distance registered from the menu and saved with UpdateInfo becomes the best
			// run that the next game marks.
			GameResult.RegisterDistance(80);
			Profile.UpdateInfo();
			Engine.LoadScene("GameScene");
			Profile.RunTutorial = false;
			Host.Do("space");
			Host.Wait(0.5f);
			RecordPlaque[] plaques = (RecordPlaque[]) Object.FindObjectsOfType(typeof(RecordPlaque));
			// Exactly one plaque, whose x rounds to 80 at one decimal.
			Assert.Single(plaques);
			Assert.Equal(80, plaques[0].transform.position.x, 1);
		}

		[Fact]
		public void LeavingTheTopOfTheScreenIsReportedOncePerExit()
		{
			Character character = Host.Run();
			int exits = 0;
			GameManager.OnOutOfScreen += () => exits++;
			Host.Wait(0.2f);
			// Lifting the character 20 units raises one OutOfScreen event for that exit.
			character.myTransform.position += new Vector3(0, 20, 0);
			Host.Wait(0.1f);
			Assert.Equal(1, exits);
			Camera camera = Camera.main;
			Host.Wait(1);
			// After a second the camera sits about 8 units ahead of the character on x, within 2.
			Assert.True(Mathf.Abs(camera.transform.position.x - character.myTransform.position.x - 8) < 2);
		}

		[Fact]
		public void TheSceneryMovesWithTheRun()
		{
			Character character = Host.Run();
			Transform godrays = GameObject.Find("GUICamera/Godrays").transform;
			Vector3 godraysStart = godrays.position;
			Host.Wait(2.5f);
			Material front = GameObject.Find("RunningBackground/Front").renderer.material;
			// A negative x texture offset shows the front background has scrolled during 2.5 s of
			// running.
			Assert.True(front.GetTextureOffset("_MainTex").x < 0);
			// The godrays cross the screen leftwards and, past its left edge, come back.
			Assert.True(godrays.position.x < godraysStart.x);
			float left = godrays.position.x;
			// Up to 10 s are allowed for the godrays to wrap back past their leftmost reading.
			Assert.True(Host.Until(() => godrays.position.x > left, 10));
			Assert.Null(GameObject.Find("WarmupCamera"));
			Assert.NotNull(GameObject.Find("ForestParticles"));
			Assert.True(Engine.AllObjects().Count(go => go.name == "Leaf(Clone)") >= 24);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheTutorialGatesEachStepAndEndsAfterTheFlight()
		{
			Host.Launch("GameScene");
			Host.Do("space");
			// The jump prompt pauses the run; the attack button is ignored there and only the move
			// button moves on.
			Assert.True(Host.Until(() => Host.Shows("Tap Jump to leap over gaps."), 3));
			Assert.True(GameManager.isPaused());
			Host.Do("tap AttackButton");
			Assert.True(GameManager.isPaused());
			Host.Do("tap MoveButton");
			Assert.True(Host.Until(() => Host.Shows("Tap Attack to clear the enemy ahead."), 3));
			Host.Do("tap AttackButton");
			// After the attack prompt, the attack leads into the flying form within 6 s and then
			// its own prompt.
			Assert.True(Host.Until(() => Character.Instance.mode == Character.Mode.Flying, 6));
			Assert.True(Host.Until(() => Host.Shows("You can fly!"), 1));
			// Five flaps 0.3 s apart finish the flight step, which turns the tutorial off in the
			// profile; lives stay at 3 throughout.
			for (int i = 0; i < 5; i++)
				Host.Do("tap MoveButton", "wait 0.3");
			Assert.False(Profile.RunTutorial);
			Assert.True(Host.Until(() => !Tutorial.Running, 3));
			Assert.Equal(3, LifeManager.Instance.lives);

			// The pause popup's toggle shows the tutorial done; turned back on, it stays on through
			// the next flight.
			Assert.True(Host.Until(() => Character.Instance.mode == Character.Mode.Running, 10));
			Host.Do("escape");
			Assert.True(Host.Shows("TutorialToggle/Label: Tutorial: off"));
			// Tapping the toggle turns RunTutorial back on, and the next flight, started by a
			// blessed stone, must leave it on.
			Host.Do("tap TutorialToggle", "tap Resume");
			Assert.True(Profile.RunTutorial);
			GameManager.BlessedStonePicked();
			Assert.True(Host.Until(() => Character.Instance.mode == Character.Mode.Flying, 3));
			Assert.True(Host.Until(() => Character.Instance.mode == Character.Mode.Running, 10));
			Assert.True(Profile.RunTutorial);
		}
	}
}
