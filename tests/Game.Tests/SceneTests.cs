/*
 * Launches each scene by name through the test host and checks that it becomes the loaded level,
 * holds its expected component along with the persistent object and the inventory dispatcher, and
 * raised no engine exceptions.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SceneTests
	{
		[Theory]
		[InlineData("SplashScene", typeof(SplashScreen))]
		[InlineData("StartMenuScene", typeof(ButtonClickEffect))]
		[InlineData("ChooseItemScene", typeof(ChooseItemManager))]
		[InlineData("EquipScene", typeof(InventoryEquipmentManager))]
		[InlineData("CoinsScene", typeof(ButtonManager))]
		[InlineData("MissionsScene", typeof(MissionsManager))]
		[InlineData("CreditsScene", typeof(CreditsCamera))]
		[InlineData("GameScene", typeof(GameManager))]
		[InlineData("ResultsScene", typeof(ResultsManager))]
		public void EachSceneLoadsWithItsComponentsAndRunsWithoutErrors(string scene, Type component)
		{
			Host.Launch(scene);
			// One second of waiting lets the scene's startup run before anything is checked.
			Host.Wait(1);
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(component));
			Assert.NotNull(PersistentObject.Instance);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(InventoryDispatcher)));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
