/*
 * Starts the menu scenes and follows taps, waits and scene loads through Host, checking which
 * scene is loaded, what GUI text or texture shows and what the profile saved. Several tests change
 * a profile or manager value and then load the same scene again, so its start-up reads the new
 * value. Timed checks rely on the scenes' delays: the splash moves on after about 2 s, the loading
 * screen starts the game after a quarter second, and menu buttons change scene within about a
 * second.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The splash, the start menu and its options, texts and regions, credits, scene flow and the
	/// screen helpers.
	/// </summary>
	public class MenuTests
	{
		[Fact]
		public void TheSplashShowsEachStateThenTheLaunchAdAndTheMenuAndCountsTheLaunch()
		{
			Host.Launch(Example.Program.FirstScene);
			Host.Wait(0.1f);
			// The first logo shows at once and the launch is counted; the second is up by 2 s,
			// still in the first scene, and by 4.1 s the menu is loaded and the profile file
			// written under Host.Data.
			Assert.Contains("texture: SplashLogo1", Engine.Gui);
			Assert.Equal(1, Profile.TimesStarted);
			Host.Wait(2);
			Assert.Contains("texture: SplashLogo2", Engine.Gui);
			Assert.Equal(Example.Program.FirstScene, Application.loadedLevelName);
			Host.Wait(2.1f);
			Assert.Equal("StartMenuScene", Application.loadedLevelName);
			Assert.True(File.Exists(Path.Combine(Host.Data, "game_data.xml")));
		}

		[Fact]
		public void PlayGoesToTheGameThroughTheLoadingScreenTheFirstTimeAndToTheItemChoiceAfter()
		{
			Host.Launch("StartMenuScene");
			// The loading screen starts the game a quarter of a second after the tap.
			Host.Do("tap Play");
			// The first play goes to GameScene; with PlayAmount set to 1 the same tap leads to
			// ChooseItemScene after about a second.
			Assert.True(Host.Until(() => Application.loadedLevelName == "GameScene", 0.5f));
			Profile.PlayAmount = 1;
			Engine.LoadScene("StartMenuScene");
			Host.Do("tap Play", "wait 1.1");
			Assert.Equal("ChooseItemScene", Application.loadedLevelName);
			// Each pair is a menu button and the scene it must lead to, each tried from a freshly
			// loaded menu.
			foreach (string[] button in new[] { new[] { "Equip", "EquipScene" }, new[] { "Missions", "MissionsScene" }, new[] { "Credits", "CreditsScene" } })
			{
				Engine.LoadScene("StartMenuScene");
				Host.Do("wait 0.1", "tap " + button[0], "wait 1.1");
				Assert.Equal(button[1], Application.loadedLevelName);
			}
			Engine.LoadScene("StartMenuScene");
			Host.Do("tap Exit");
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void TheItemsBadgeCountsWhatTheCoinsBuyOrHides()
		{
			Host.Launch("StartMenuScene");
			Host.Wait(0.1f);
			// With the starting coins the badge hides; 250 coins make it count 3.
			Assert.False(Host.Shows("ItemsCount"));
			Profile.TotalCoins = 250;
			Engine.LoadScene("StartMenuScene");
			Host.Wait(0.1f);
			Assert.True(Host.Shows("ItemsBadge/ItemsCount: 3"));
		}

		[Fact]
		public void TheSoundToggleFlipsAndSavesTheSoundAndEachSceneHasItsMusic()
		{
			Host.Launch("StartMenuScene");
			Host.Wait(0.1f);
			Assert.Equal("MenuMusic", BackgroundMusic.Instance.audio.clip.name);
			// Turning sound off mutes the listener and is saved, so the relaunch over Host.Data
			// still has it off.
			Host.Do("tap Sound");
			Assert.False(Profile.SoundEnabled);
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(Host.Shows("Sound/Label: Sound: off"));
			Host.Launch("StartMenuScene", Host.Data);
			Host.Wait(0.1f);
			Assert.False(Profile.SoundEnabled);
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(Host.Shows("Sound/Label: Sound: off"));
			Host.Do("tap Sound");
			Assert.True(Profile.SoundEnabled);
			Assert.Equal(1f, AudioListener.volume);
			// With sound back on, the game scene plays its own music clip, and a sound effect
			// plays through the AudioControl source.
			Engine.LoadScene("GameScene");
			Host.Wait(0.1f);
			Assert.Equal("GameMusic", BackgroundMusic.Instance.audio.clip.name);
			Assert.True(BackgroundMusic.Instance.audio.isPlaying);
			AudioControl.Play(AudioControl.Sound.PowerUp);
			Assert.True(Host.Find<AudioControl>().powerUpAudio.isPlaying);
		}

		[Fact]
		public void TextsTakeTheRegionsFontSizeAndPlace()
		{
			Host.Launch("StartMenuScene");
			// The region is set on the LanguageManager and the menu reloaded so its texts are
			// built for it: the title takes the JapaneseFont material, size 0.8, height 230 and x
			// scale 0.9, while the play label keeps the text "Play".
			Host.Find<LanguageManager>().region = "Japanese";
			Engine.LoadScene("StartMenuScene");
			Host.Wait(0.1f);
			GameObject title = GameObject.Find("Menu/Title");
			Assert.Equal("JapaneseFont", title.renderer.sharedMaterial.name);
			Assert.Equal(0.8f, title.GetComponent<SpriteText>().characterSize, 3);
			Assert.Equal(230, title.transform.position.y, 3);
			Assert.Equal(0.9f, title.transform.localScale.x, 3);
			Assert.Equal("JapaneseFont", GameObject.Find("Menu/Play/Label").renderer.sharedMaterial.name);
			Assert.Equal("Play", Host.Text("Menu/Play/Label"));
		}

		[Fact]
		public void TheCreditsFitTheCameraAndScrollInALoop()
		{
			Host.Launch("CreditsScene");
			Host.Wait(0.1f);
			// Fitted to the 960 by 640 screen, the size is 10 / sqrt(1.5), about 8.165.
			Assert.Equal(10 / Mathf.Sqrt(960f / 640), Camera.main.orthographicSize, 3);
			Transform roll = GameObject.Find("CreditsRoll").transform;
			Host.Wait(5);
			// After 5 s the roll is above 9, and within 6 s more it must wrap back below 1.
			Assert.True(roll.position.y > 9);
			Assert.True(Host.Until(() => roll.position.y < 1, 6));
		}

		[Fact]
		public void TheStoresBackButtonReturnsToTheSceneBeforeAndScreensReportOpeningAndClosing()
		{
			Host.Launch("StartMenuScene");
			string opened = null, closed = null;
			ScreenManager.OnScreenOpened += screen => opened = screen;
			ScreenManager.OnScreenClosed += screen => closed = screen;
			// Opening the store from the menu reports Store opened and Menu closed, and its back
			// button points to the menu.
			Host.Do("wait 0.1", "tap Equip", "wait 1.1");
			Assert.Equal("StartMenuScene", GameObject.Find("BackButton").GetComponent<UIBtnLoadScene>().scene);
			Assert.Equal("Store", opened);
			Assert.Equal("Menu", closed);
			Assert.Equal("Store", ScreenManager.CurrentScreen);
			// Reached from the results, the store's back button points to ResultsScene, and the
			// scene before that is recorded as GameScene.
			Engine.LoadScene("GameScene");
			Engine.LoadScene("ResultsScene");
			Host.Do("wait 0.1", "tap Store", "wait 0.1");
			Assert.Equal("ResultsScene", GameObject.Find("BackButton").GetComponent<UIBtnLoadScene>().scene);
			Assert.Equal("GameScene", InterfaceFlow.GetPreviousLastScene());
		}

		[Fact]
		public void TheScreenHelpersPlaceWhatTheySay()
		{
			Host.Launch("StartMenuScene");
			Host.Wait(0.6f);
			// The FPS counter reads 30.00 by 0.6 s; a size of 320 is half the 640 height, and the
			// background is scaled to the full 960 by 640 screen.
			Assert.Contains("label: 30.00 FPS", Engine.Gui);
			Assert.NotNull(GameObject.Find("Clouds(Clone)"));
			Assert.Equal(320, Camera.main.orthographicSize);
			Assert.Equal(new Vector3(960, 640, 1), GameObject.Find("Menu/MenuBackground").transform.localScale);
			Assert.Equal(Camera.main.transform, GameObject.Find("Vignette").transform.parent);
			Assert.Equal(new Vector2(960, 640), IlsXcodeUtils.ScreenSize);

			Engine.LoadScene("CoinsScene");
			Host.Wait(0.5f);
			float left = GameObject.Find("ShopSign").renderer.bounds.max.x;
			float right = GameObject.Find("CoinShop/TotalCoins").renderer.bounds.min.x;
			// The coin icon is centered between the shop sign's right edge and the coin total's
			// left edge.
			Assert.Equal((left + right) / 2, GameObject.Find("CoinIcon").transform.position.x, 3);

			Engine.LoadScene("EquipScene");
			Host.Wait(0.5f);
			Transform coins = GameObject.Find("Store/Coins").transform;
			// The symbol sits 1% of the 960 screen width, 9.6 units, to the right of the coins
			// text.
			Assert.Equal(coins.position.x + 0.01f * 960, GameObject.Find("CoinsSymbol").transform.position.x, 3);
		}
	}
}
