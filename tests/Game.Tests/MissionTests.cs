/*
 * Checks missions end to end: a scripted run completes one, the results pay it, and the saved
 * state shapes the next run's list and the missions screen. Mission looks one up by ID among all
 * missions, and the tests start from a profile whose first and third active slots hold Double
 * Jumper 1 and Such A Good Soul 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Missions: detected in a run, shown, paid at the results, saved and listed.
	/// </summary>
	public class MissionTests
	{
		static Mission Mission(string id)
		{
			// First throws when no mission has the ID, which fails the test.
			return MissionManager.AllMissions().First(mission => mission.ID == id);
		}

		/// <summary>
		/// A run that neutralizes three enemies under Nature's Essence, then ends in a gap.
		/// </summary>
		static void RunWithThreeKills()
		{
			Host.Run();
			Host.Wait(0.5f);
			// The power-up comes first so the enemies placed 4, 8 and 12 ahead meet Nature's
			// Essence.
			Host.Ahead(Environment.Stuff.PowerUp, 1, 1);
			for (int i = 1; i <= 3; i++)
				Host.Ahead(Environment.Stuff.Enemy, 4 * i);
		}

		[Fact]
		public void ARunCompletesAnActiveMissionWithItsBannerAndSoundAndTheResultsPayIt()
		{
			RunWithThreeKills();
			AudioSource sound = Host.Find<AudioControl>().missionFeedbackAudio;
			Host.Wait(1.5f);
			// Three essence kills complete SuchAGoodSoul1 but not Neutralizator1.
			Assert.True(Mission("SuchAGoodSoul1").Completed);
			Assert.False(Mission("Neutralizator1").Completed);
			Assert.True(sound.isPlaying);
			Assert.True(Host.Until(() => Host.Shows("CompletedMission/Title: Such A Good Soul 1"), 2));
			Assert.True(Host.Shows("CompletedMission/Icon/Check: [x]"));

			Assert.True(Host.Until(() => Application.loadedLevelName == "ResultsScene", 20));
			Host.Wait(0.1f);
			Assert.True(Host.Shows("Mission3/Icon/Check: [x]"));
			Assert.True(Host.Shows("Mission3/Coins: +300"));
			Assert.False(Host.Shows("Mission1/Icon/Check"));
			// The total is the starting 150 coins, the mission's 300 and the run's score.
			Assert.Equal(150 + 300 + GameResult.Score, Profile.TotalCoins);
			Assert.True(File.Exists(Path.Combine(Host.Data, "Missions.xml")));
		}

		[Fact]
		public void FiftyCrystalsInARunCompleteEnergized1()
		{
			Host.Run();
			Host.Wait(0.5f);
			for (int i = 0; i < 50; i++)
				Host.Ahead(Environment.Stuff.Energy, 2 + i * 0.5f, 1);
			Assert.True(Host.Until(() => Mission("Energized1").Completed, 5));
			Assert.True(GameResult.Score >= 50);
			Assert.False(Mission("DoubleJumper1").Completed);
		}

		[Fact]
		public void CompletedMissionsSurviveARestartAndTheActiveListMovesPastThem()
		{
			RunWithThreeKills();
			Assert.True(Host.Until(() => Application.loadedLevelName == "ResultsScene", 20));
			Host.Wait(0.1f);
			int coins = Profile.TotalCoins;
			Engine.Quit();

			Host.Launch("GameScene", Host.Data);
			Host.Wait(0.1f);
			Assert.Equal(coins, Profile.TotalCoins);
			Assert.True(Mission("SuchAGoodSoul1").Completed);
			// With SuchAGoodSoul1 done, the third slot moves on to ProfessionalRunner1.
			Assert.Equal(new[] { "DoubleJumper1", "Energized1", "ProfessionalRunner1" }, MissionManager.CurrentMissions().Select(m => m.ID));
			Assert.Equal("Professional Runner 1", Host.Text("GUICamera/MissionsPanel/Mission3/Title"));
		}

		[Fact]
		public void TheMissionsScreenListsAllNinetyWithTheirChecks()
		{
			Host.Launch("MissionsScene");
			// Restoring one mission as completed before the screen builds gives exactly one
			// checked card among the 90.
			Mission("Neutralizator2").Restore(new Mission.Data { ID = "Neutralizator2", completed = true });
			Host.Wait(0.1f);
			Assert.Equal(90, Host.Find<UIScrollList>().Count);
			var lines = Example.Program.Show();
			Assert.Equal(90, lines.Count(line => line.Contains("MissionCard(Clone)/Title: ")));
			Assert.Single(lines, line => line.EndsWith("Check: [x]"));
			Assert.Contains(lines, line => line.EndsWith("Description: Neutralize 5 enemies with Nature's Essence"));
		}
	}
}
