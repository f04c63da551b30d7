/*
 * Drives the store screens through the test host and checks coins, item ownership and what each
 * screen shows. Each test launches a scene, seeds the profile (usually with coins), reloads or
 * waits so the scene reads that state, then taps controls by name with Host.Do and reads results
 * from Profile and InventoryDispatcher. Several tests relaunch with Host.Data to check that the
 * saved profile carries changes across launches. Native alerts are answered through Host.Do, and
 * their buttons are read from EtceteraAndroid.alertButtons.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The store, the item choice before a run, the coin shop, the offer before a replay, the
	/// native alerts and the saved profile.
	/// </summary>
	public class StoreTests
	{
		static ConsumableItemData Consumable(ItemData.ItemGroup group)
		{
			return InventoryDispatcher.ConsumableByType(group);
		}

		static EquipmentItemData Equipment(ItemData.ItemGroup group, int level)
		{
			return InventoryDispatcher.EquipmentByType(group, level);
		}

		/// <summary>
		/// A launch at the scene with coins in the profile.
		/// </summary>
		static void Open(string scene, int coins)
		{
			Host.Launch(scene);
			Profile.TotalCoins = coins;
			// The scene is loaded again after the coins are set, so its startup sees the seeded
			// total.
			Engine.LoadScene(scene);
			Host.Wait(0.1f);
		}

		[Fact]
		public void TheStoreListsCoinsConsumablesTheFreeItemAndEquipmentAndBuysWhatTheCoinsAllow()
		{
			Open("EquipScene", 700);
			Assert.True(Host.Shows("Store/Coins: 700"));
			Assert.True(Host.Shows("Description: Continue a run once. You have 0"));
			Assert.True(Host.Shows("Name: Free fairy"));
			Assert.True(Host.Shows("Name: Tribal mask I"));

			Host.Do("tap Tribal mask I", "wait 0.1");
			Assert.True(Host.Shows("Popup/Name: Tribal mask I"));
			Assert.True(Host.Shows("Popup/Price: 500"));
			Assert.True(Host.Shows("Popup/FullText: A mask that calls blessed stones"));
			// Buying takes 700 coins down to 200 after the 500 price, and the mask is equipped at
			// once.
			Host.Do("tap BuyButton", "wait 0.1");
			Assert.Equal(200, Profile.TotalCoins);
			Assert.True(Equipment(ItemData.ItemGroup.Mask, 1).bought);
			Assert.True(Equipment(ItemData.ItemGroup.Mask, 1).equipped);
			Assert.True(Host.Shows("Store/Coins: 200"));
			Assert.True(Host.Shows("EquipRow(Clone)/Button/Label: Unequip"));
			Assert.True(Host.Shows("Name: Tribal mask II"));

			// At 200 coins the fairy popup has no buy button, while the free fairy raises the
			// count from 0 to 1 and its entry disappears.
			Host.Do("tap Fairy", "wait 0.1");
			Assert.False(Host.Shows("BuyButton"));
			Assert.True(Host.Shows("NoCoins: Not enough coins"));
			Host.Do("tap Close", "tap Free fairy", "wait 0.1");
			Assert.Equal(1, Consumable(ItemData.ItemGroup.Fairy).count);
			Assert.False(Host.Shows("Free fairy"));
			Assert.True(Host.Shows("Description: Continue a run once. You have 1"));

			// Relaunching with Host.Data reuses the saved data, so the coins and the equipped mask
			// must have been stored.
			Host.Launch("StartMenuScene", Host.Data);
			Host.Wait(0.1f);
			Assert.Equal(200, Profile.TotalCoins);
			Assert.True(Equipment(ItemData.ItemGroup.Mask, 1).equipped);
		}

		[Fact]
		public void TheEquipToggleSwapsTheEquippedItemWhichTheNextRunWears()
		{
			Open("EquipScene", 1000);
			// Buying the glove after the amulet leaves only the glove equipped, so one item is
			// worn at a time.
			Host.Do("tap Amulet I", "tap BuyButton", "wait 0.1", "tap Glove I", "tap BuyButton", "wait 0.1");
			Assert.True(Equipment(ItemData.ItemGroup.Glove, 1).equipped);
			Assert.False(Equipment(ItemData.ItemGroup.Amulet, 1).equipped);
			GameObject[] rows = Engine.AllObjects().Where(go => go.name == "EquipRow(Clone)").ToArray();
			GameObject amuletRow = rows.First(go => go.GetComponent<Equipment>().itemData.group == ItemData.ItemGroup.Amulet);
			// The toggle tap must succeed; it equips the amulet and unequips the glove, and the
			// row labels follow in row order.
			Assert.True(amuletRow.GetComponentInChildren<UIStateToggleBtn>().Tap());
			Host.Wait(0.1f);
			Assert.True(Equipment(ItemData.ItemGroup.Amulet, 1).equipped);
			Assert.False(Equipment(ItemData.ItemGroup.Glove, 1).equipped);
			Assert.Equal(new[] { "Unequip", "Equip" }, rows.Select(row => row.transform.FindChild("Button/Label").GetComponent<SpriteText>().Text));
			Engine.Quit();

			Host.Launch("GameScene", Host.Data);
			Host.Wait(0.1f);
			// In the run the amulet is the current equip, yet the in-game objects of both owned
			// items are active.
			Assert.Equal(ItemData.ItemGroup.Amulet, AvatarChangesManager.CurrentEquip);
			Assert.True(AvatarChangesManager.Instance.GetEquipInGame(ItemData.ItemGroup.Amulet).gameObject.active);
			Assert.True(AvatarChangesManager.Instance.GetEquipInGame(ItemData.ItemGroup.Glove).gameObject.active);
		}

		[Fact]
		public void ItemChoiceEquipsAnOwnedItemAndBuysAConsumableThroughTheAlert()
		{
			Host.Launch("StartMenuScene");
			Profile.TotalCoins = 700;
			// The glove is bought directly and then unequipped, so the choice screen opens with an
			// owned but unworn item.
			ItemStore.BuyEquipment(ItemData.ItemGroup.Glove, 1);
			Equipment(ItemData.ItemGroup.Glove, 1).equipped = false;
			Engine.LoadScene("ChooseItemScene");
			Host.Wait(0.1f);
			Assert.True(Host.Shows("FairyIcon/FairyCount: 0"));
			// Tapping the unowned mask equips nothing.
			Host.Do("tap Mask");
			Assert.False(Equipment(ItemData.ItemGroup.Mask, 1).equipped);
			Host.Do("tap Glove");
			Assert.True(Equipment(ItemData.ItemGroup.Glove, 1).equipped);

			// Boost1 is bought through the No/Yes alert; 700 less 600 leaves 100.
			Host.Do("tap Boost1", "wait 0.1");
			Assert.Equal(new[] { "No", "Yes" }, EtceteraAndroid.alertButtons);
			Host.Do("alert Yes");
			Assert.Equal(1, Consumable(ItemData.ItemGroup.Boost1).count);
			Assert.Equal(100, Profile.TotalCoins);
			Assert.True(Host.Shows("Boost1Icon/Boost1Count: 1"));

			// With 100 coins the fairy purchase cannot go through and the alert turns into a
			// coin-shop prompt; choosing Buy coins changes neither coins nor the fairy count.
			Host.Do("tap Fairy", "wait 0.1", "alert Yes");
			Assert.Equal(new[] { "Not now", "Buy coins" }, EtceteraAndroid.alertButtons);
			Host.Do("alert Buy coins");
			Assert.Equal(100, Profile.TotalCoins);
			Assert.Equal(0, Consumable(ItemData.ItemGroup.Fairy).count);

			Host.Do("tap StartGame");
			Assert.True(Host.Until(() => Application.loadedLevelName == "GameScene", 2));
		}

		[Fact]
		public void TheCoinShopShowsThePacksAndOnlyAPaidPurchaseAddsCoins()
		{
			Open("CoinsScene", 50);
			Assert.True(Host.Shows("BuyCoins5/Credits: 40,000"));
			Assert.True(Host.Shows("BuyCoins1/Credits: 1,000"));
			// Tapping a pack only starts a purchase, so coins stay at 50 until the success
			// callback arrives.
			Host.Do("tap BuyCoins2", "wait 0.1");
			Assert.Equal(50, Profile.TotalCoins);
			Assert.True(Host.Shows("TotalCoins: 50"));

			// The success callback for coins.pack2 adds 2500: 50 plus 2500 gives 2550, also
			// counted as billing coins and marking a past purchase.
			VivaRedManager.purchaseSuccessful("coins.pack2");
			Assert.Equal(2550, Profile.TotalCoins);
			Assert.Equal(2500, Profile.BillingCoins);
			Assert.True(Profile.AlreadyBoughtItem);
			Assert.True(Host.Shows("TotalCoins: 2550"));
			Host.Launch("StartMenuScene", Host.Data);
			Host.Wait(0.1f);
			Assert.Equal(2550, Profile.TotalCoins);
		}

		[Fact]
		public void BeforeAnEvenReplayTheOfferShowsAnAffordableItemAndBuyingItStartsTheGame()
		{
			Host.Launch("GameScene");
			Profile.TotalCoins = 600;
			// A play amount of 2 makes this replay an even one, which is when the offer appears.
			Profile.PlayAmount = 2;
			Engine.LoadScene("ResultsScene");
			Host.Wait(0.1f);
			// PlayAgain stays on the results scene with a 500-coin offer, and the store button's
			// collider is disabled while it shows.
			Host.Do("tap PlayAgain", "wait 0.1");
			Assert.True(Host.Shows("OfferPrice: 500"));
			Assert.Equal("ResultsScene", Application.loadedLevelName);
			Assert.False(GameObject.Find("Results/Store").GetComponent<BoxCollider>().enabled);
			// Buying the offer takes 600 down to 100, equips the item and then loads the game.
			Host.Do("tap OfferBuy");
			Assert.Equal(100, Profile.TotalCoins);
			Assert.NotNull(InventoryDispatcher.EquippedEquipment());
			Assert.True(Host.Until(() => Application.loadedLevelName == "GameScene", 2));
		}

		[Fact]
		public void AMissingOrCorruptProfileStartsFreshAndACorruptOneIsLogged()
		{
			// The first launch has no saved profile, so defaults apply and the start count is 1.
			Host.Launch("StartMenuScene");
			Host.Wait(0.1f);
			Assert.Equal(0, Profile.TotalCoins);
			Assert.True(Profile.SoundEnabled);
			Assert.True(Profile.RunTutorial);
			Assert.Equal(1, Profile.TimesStarted);
			// Writing text that is not a profile into game_data.xml corrupts the saved profile.
			File.WriteAllText(Path.Combine(Host.Data, "game_data.xml"), "not a profile");
			System.IO.StringWriter output = new System.IO.StringWriter();
			System.IO.TextWriter console = System.Console.Out;
			// Console output is captured so the load error can be checked; the finally block
			// restores the console even if the launch throws.
			System.Console.SetOut(output);
			try
			{
				Host.Launch("StartMenuScene", Host.Data);
				Host.Wait(0.1f);
			}
			finally
			{
				System.Console.SetOut(console);
			}
			Assert.Contains("[Profile:Load] Error:", output.ToString());
			// The corrupt profile is only logged, not thrown, and play starts fresh with zero
			// coins.
			Assert.Empty(Engine.Exceptions);
			Assert.Equal(0, Profile.TotalCoins);
		}
	}
}
