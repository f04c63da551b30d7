/*
 * Plays a short run to the results and checks what they show and bank, then the results' other
 * buttons, and last the settings and INI readers on their own. RunToTheResults allows up to 20 s
 * for the results scene and waits a further tenth of a second before anything is read.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The results of a run, the leaderboard, and the settings and INI look-ups.
	/// </summary>
	public class ResultsTests
	{
		/// <summary>
		/// A run that picks a bonus crystal and ends in the first gap, up to its results.
		/// </summary>
		static void RunToTheResults()
		{
			Host.Run();
			Host.Wait(0.5f);
			Host.Ahead(Environment.Stuff.EnergyBonus, 2, 1);
			Assert.True(Host.Until(() => Application.loadedLevelName == "ResultsScene", 20));
			Host.Wait(0.1f);
		}

		[Fact]
		public void TheResultsShowTheRunAndBankItOnceEvenAfterAVisitToTheStore()
		{
			RunToTheResults();
			int distance = GameResult.Distance;
			Assert.True(distance > 50);
			Assert.Equal(distance.ToString(), Host.Text("Results/Meters"));
			// The profile starts at 150 coins, so the total shown is 150 plus the run's crystals;
			// on a first run the best run equals the distance.
			int coins = 150 + GameResult.Score;
			Assert.True(GameResult.Score >= 5);
			Assert.Equal(GameResult.Score.ToString(), Host.Text("Results/Crystals"));
			Assert.Equal(distance.ToString(), Host.Text("Results/BestRun"));
			Assert.Equal(coins.ToString(), Host.Text("Results/TotalCoins"));
			Assert.True(Host.Shows("NewBest: New best!"));
			Assert.Equal(distance, Host.Find<PlatformLeaderboard>().best);

			// Going to the store and back must not bank the run again or repeat the new-best
			// banner.
			Host.Do("tap Store", "wait 0.1");
			Assert.Equal("EquipScene", Application.loadedLevelName);
			Host.Do("tap BackButton", "wait 0.1");
			Assert.Equal("ResultsScene", Application.loadedLevelName);
			Assert.Equal(coins, Profile.TotalCoins);
			Assert.False(Host.Shows("NewBest"));

			Host.Do("tap Ranking");
			Assert.True(Host.Find<PlatformLeaderboard>().open);
			// The leaderboard's closed callback is what marks it shut.
			Leaderboard.IsClosed();
			Assert.False(Host.Find<PlatformLeaderboard>().open);
		}

		[Fact]
		public void PlayAgainGoesThroughTheOfferToTheGame()
		{
			RunToTheResults();
			Host.Do("tap PlayAgain");
			Assert.True(Host.Until(() => Application.loadedLevelName == "GameScene", 2));
		}

		[Fact]
		public void WithCoinsToSpendTheResultsAskToOpenTheStore()
		{
			Host.Launch("GameScene");
			// With 2000 coins and a play time of 1000 the results ask about the store; Yes opens
			// it and saves 1000 as the last time this was asked.
			Profile.TotalCoins = 2000;
			Profile.PlayTime = 1000;
			Engine.LoadScene("ResultsScene");
			Host.Wait(0.1f);
			Assert.Equal(new[] { "Yes", "No" }, EtceteraAndroid.alertButtons);
			Host.Do("alert Yes", "wait 0.1");
			Assert.Equal("EquipScene", Application.loadedLevelName);
			Assert.Equal(1000UL, Profile.LastNotifyItemsToBuy);
		}

		[Fact]
		public void SettingsAreLookedUpByNameInTheComponentOrInTheSettingsFile()
		{
			Host.Launch("StartMenuScene");
			Settings settings = null;
			Engine.Build(() => settings = new GameObject("Settings").AddComponent<Settings>());
			settings.characterLimiteMaximo = 3;
			// With useFile off the value comes from the component field; turned on, the same
			// look-up reads 12.5 from the settings file.
			Assert.Equal(3f, Settings.FloatValue("Character", Settings.LIMITE_MAXIMO));
			settings.useFile = true;
			Assert.Equal(12.5f, Settings.FloatValue("Character", Settings.LIMITE_MAXIMO));
		}

		[Fact]
		public void AnIniFileKeepsItsValuesWithTheLengthLimitAndEmptyMissingKeys()
		{
			// A fresh GUID in the name keeps test runs from sharing a file.
			string path = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N") + ".ini");
			Ini.IniFile ini = new Ini.IniFile(path);
			ini.IniWriteValue("Character", "speed", "11");
			ini.IniWriteValue("Sound", "volume", " 0.5 ");
			ini.IniWriteValue("Character", "speed", "12");
			ini.IniWriteValue("Character", "name", new string('x', 300));
			// The second write replaces the first, surrounding spaces are trimmed, a 300-character
			// value reads back at 254 characters, and a missing key reads as an empty string.
			Assert.Equal("12", ini.IniReadValue("Character", "speed"));
			Assert.Equal("0.5", ini.IniReadValue("Sound", "volume"));
			Assert.Equal(254, ini.IniReadValue("Character", "name").Length);
			Assert.Equal("", ini.IniReadValue("Character", "missing"));
			Assert.Contains("[Sound]", File.ReadAllText(path));
			File.Delete(path);
		}
	}
}
