/*
 * Checks the signal sender's delayed, one-shot delivery, text lookup by key with its fallback, and
 * the tribal mask's effects during a run. Each test launches a scene through the host, builds or
 * finds the objects it needs and advances time with Host.Wait.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Texts by key, the mask's effects in a run, and signals.
	/// </summary>
	public class TextAndEquipTests
	{
		/// <summary>
		/// Records every OnSignal value, storing "none" when the value is null.
		/// </summary>
		class Receiver : MonoBehaviour
		{
			public List<object> got = new List<object>();

			void OnSignal(object value)
			{
				got.Add(value ?? "none");
			}
		}

		class Sender : MonoBehaviour
		{
		}

		[Fact]
		public void ASignalReachesItsReceiverAfterItsDelayAndOnlyOnceWhenAskedTo()
		{
			Host.Launch("StartMenuScene");
			Receiver receiver = null;
			Sender sender = null;
			Engine.Build(() =>
			{
				receiver = new GameObject("Receiver").AddComponent<Receiver>();
				sender = new GameObject("Sender").AddComponent<Sender>();
			});
			// The true flag makes the receiver take a signal only once, so the second send with 8
			// never arrives.
			SignalSender signal = new SignalSender(receiver.gameObject, true);
			signal.receivers[0].delay = 0.5f;
			signal.SendSignals(sender, 7);
			signal.SendSignals(sender, 8);
			// After 0.3 seconds the 0.5-second delay has not passed; by 0.6 only the first value
			// has arrived.
			Host.Wait(0.3f);
			Assert.Empty(receiver.got);
			Host.Wait(0.3f);
			Assert.Equal(new object[] { 7 }, receiver.got);
		}

		[Fact]
		public void TextsAreLookedUpByKeyAndAnUnknownKeyShowsItself()
		{
			Host.Launch("GameScene");
			Assert.Equal("Yes", LanguageManager.GetText("Yes"));
			// An unknown key comes back as the key itself.
			Assert.Equal("NoSuchKey", LanguageManager.GetText("NoSuchKey"));
			LanguageText info = Host.Find<TutorialInfo>().infoText;
			info.UpdateTextKey("TutorialAttack");
			Assert.Equal("Tap Attack to clear the enemy ahead.", info.GetComponent<SpriteText>().Text);
			Alert.AskToBuyPackage();
			Assert.Equal(new[] { "Not now", "Buy coins" }, EtceteraAndroid.alertButtons);
		}

		[Fact]
		public void TheMaskCallsBlessedStonesAndMakesPickupsGlowUntilTakenOff()
		{
			Host.Launch("StartMenuScene");
			Profile.TotalCoins = 500;
			ItemStore.BuyEquipment(ItemData.ItemGroup.Mask, 1);
			Engine.LoadScene("GameScene");
			Profile.RunTutorial = false;
			// With the tutorial off, space starts the run, after which the bought mask is active
			// and its glow colour is applied.
			Host.Do("space", "wait 0.5");
			TribalMask mask = Host.Find<TribalMask>();
			Assert.Equal(mask.newGlowColor, mask.glowMaterial.color);
			mask.Desactive();
			Color original = mask.glowMaterial.color;
			Assert.NotEqual(mask.newGlowColor, original);
			GameObject stone = Host.Ahead(Environment.Stuff.PowerUp, 30, 5);
			// Turning the mask back on enlarges the glow of the power-up placed ahead.
			mask.Active(1);
			Assert.Equal(mask.newSize, stone.transform.FindChild("Glow").localScale);
			Vector3 spot = new Vector3(5000, 0, 0);
			// Blessed stones spawn only while the mask is on and the character has moved further
			// than the mask's interval; taking it off stops them and restores the original glow
			// colour.
			Assert.False(PlatformController.ShouldSpawn(Environment.Stuff.BlessedStone, spot));
			Character.Instance.myTransform.position += new Vector3(mask.Interval + 10, 0, 0);
			Assert.True(PlatformController.ShouldSpawn(Environment.Stuff.BlessedStone, spot));
			mask.Desactive();
			Assert.False(PlatformController.ShouldSpawn(Environment.Stuff.BlessedStone, spot));
			Assert.Equal(original, mask.glowMaterial.color);
		}
	}
}
