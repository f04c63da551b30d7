/*
 * Builds each menu scene in code. Every public method makes the camera, the background music and a
 * named screen root, then adds the game's components and fills their fields with child objects,
 * texts, buttons and prefabs. Helpers return pieces that the builders wire in: the inactive
 * loading screen, store rows, mission cards and the offer popup. Buttons name a target component
 * and a method to call, so each target is created before the buttons that point at it. The only
 * shared state is the cached menu music clip, which every scene that plays music reuses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The menu scenes: splash, start menu, item choice, store, coin shop, missions, credits and
	/// results, each with the objects and field values its components need.
	/// </summary>
	static class Menus
	{
		/// <summary>
		/// Cached clip behind MenuMusic; it stays null until the first read.
		/// </summary>
		static AudioClip menuMusic;

		public static AudioClip MenuMusic
		{
			get
			{
				// Created on the first read only, so every scene built afterwards hands the same
				// clip instance to its music object.
				if (menuMusic == null) menuMusic = new AudioClip { name = "MenuMusic" };
				return menuMusic;
			}
		}

		/// <summary>
		/// Orthographic size is half the view's height in world units. The default 320 shows 640
		/// units tall, which matches the 960 by 640 splash background; Credits passes 10 instead.
		/// </summary>
		public static GameObject MainCamera(float size = 320)
		{
			Camera camera = Make.Camera("Main Camera", 0, 0, -10, "MainCamera");
			camera.orthographic = true;
			camera.orthographicSize = size;
			return camera.gameObject;
		}

		static void Music(AudioClip clip)
		{
			// A root-level object whose StartBackgroundMusic component receives the clip.
			Make.Obj("Music", (Transform) null).AddComponent<StartBackgroundMusic>().musicClip = clip;
		}

		/// <summary>
		/// The loading screen that starts the run when activated: four icons lit in turn.
		/// </summary>
		public static GameObject Loading(params Transform[] toDisable)
		{
			// Null needs the Transform cast because Make.Obj also takes a GameObject parent, and a
			// bare null would match both overloads.
			GameObject go = Make.Obj("Loading", (Transform) null);
			LoadingScene loading = go.AddComponent<LoadingScene>();
			// Four icons, LoadingIcon1 to LoadingIcon4, with no click target or method, kept in
			// that order in buttons.
			loading.buttons = new List<Transform>();
			for (int i = 1; i <= 4; i++)
				loading.buttons.Add(Make.Button(go, "LoadingIcon" + i, null, null).transform);
			// Copies the params array, so callers pass the screen roots that the loading screen is
			// to switch off, such as the menu root.
			loading.objectsToBeDisabled = new List<Transform>(toDisable);
			Make.Text(go, "LoadingText", "", "Loading");
			// Built inactive together with its children, so it stays hidden until something
			// activates it.
			go.SetActiveRecursively(false);
			return go;
		}

		public static void Splash()
		{
			MainCamera();
			GameObject go = Make.Obj("Splash", (Transform) null);
			SplashScreen splash = go.AddComponent<SplashScreen>();
			// After the splash, StartMenuScene loads; the two states show SplashLogo1 and
			// SplashLogo2 over one shared background texture name.
			splash.sceneToLoad = "StartMenuScene";
			splash.time = 2;
			splash.states = new SplashScreen.SplashState[2];
			for (int i = 0; i < 2; i++)
			{
				splash.states[i] = new SplashScreen.SplashState();
				splash.states[i].foreground = Make.Texture("SplashLogo" + (i + 1), 512, 256);
				splash.states[i].background = Make.Texture("SplashBackground", 960, 640);
			}
			go.AddComponent<PerformanceImprover>();
			// The version label is built as its own root, then handed to VersionSelector through
			// Make.Prefab.
			GameObject version = Make.Obj("Version", (Transform) null);
			Make.Text(version, "VersionText", "v1.0");
			go.AddComponent<VersionSelector>().versionPrefab = Make.Prefab(version);
		}

		/// <summary>
		/// The root of a menu screen, named for ScreenManager.
		/// </summary>
		static GameObject Screen(string name)
		{
			GameObject go = Make.Obj(name, (Transform) null);
			// The object's name doubles as the ScreenManager's screen value, so a screen root and
			// its screen key always match.
			go.AddComponent<ScreenManager>().screen = name;
			return go;
		}

		public static void StartMenu()
		{
			GameObject camera = MainCamera();
			Music(MenuMusic);
			GameObject menu = Screen("Menu");
			ScreenResolution resolution = menu.AddComponent<ScreenResolution>();
			// ScreenResolution gets this scene's camera and the background sprite as its only
			// object.
			resolution.cam = camera.camera;
			resolution.objects = new GameObject[] { Make.Sprite(menu, "MenuBackground", 0, 0) };
			Make.Obj("Vignette", menu).AddComponent<CameraChild>().position = new Vector3(0, 0, 1);
			menu.AddComponent<PrefabLibInserter>().prefabKeys = new List<string> { "Clouds" };
			// The title's LanguageDiffs lists only the Japanese region, with a (0, -20) offset and
			// a 0.9 size multiplier.
			LanguageDiffs titleDiffs = Make.Text(menu, "Title", "", "GameTitle", 0, 250).gameObject.AddComponent<LanguageDiffs>();
			titleDiffs.regions = new string[] { "Japanese" };
			titleDiffs.offset = new Vector2(0, -20);
			titleDiffs.sizeMultipler = 0.9f;
			// The click effect exists before the buttons that target it; Play, Equip, Missions and
			// Credits each have their own particle object.
			ButtonClickEffect effect = menu.AddComponent<ButtonClickEffect>();
			effect.play = Make.Add<ParticleAnimator>(menu, "PlayEffect");
			effect.equip = Make.Add<ParticleAnimator>(menu, "EquipEffect");
			effect.missions = Make.Add<ParticleAnimator>(menu, "MissionsEffect");
			effect.credits = Make.Add<ParticleAnimator>(menu, "CreditsEffect");
			Options options = Make.Add<Options>(menu, "Options");
			// Buttons stack 50 units apart from y 100 down to -100: Play, Equip, Missions,
			// Credits, then Exit, which targets Options.Quit instead of the effect.
			Make.KeyButton(menu, "Play", effect, "PlayClick", "MenuPlay", 0, 100);
			Make.KeyButton(menu, "Equip", effect, "EquipClick", "MenuEquip", 0, 50);
			Make.KeyButton(menu, "Missions", effect, "MissionsClick", "MenuMissions", 0, 0);
			Make.KeyButton(menu, "Credits", effect, "CreditsClick", "MenuCredits", 0, -50);
			UIButton exit = Make.KeyButton(menu, "Exit", options, "Quit", "MenuExit", 0, -100);
			menu.AddComponent<MainMenu>().ExitButton = exit.transform;
			// The sound toggle targets options, so it can only be built after Options exists.
			options.toogleBtn = SoundToggle(menu, options);

			// Item count badge at (80, 60) with a 30 by 30 box; AvailableItensCount gets the empty
			// text as its counter.
			GameObject badge = Make.Obj("ItemsBadge", menu, 80, 60);
			Make.Box(badge, Vector3.zero, new Vector3(30, 30, 1), false);
			badge.AddComponent<AvailableItensCount>().counter = Make.Text(badge, "ItemsCount", "");

			// A separate root, so FPS is not among the objects handed to the loading screen.
			Make.Obj("FPS", (Transform) null).AddComponent<FPS>();
			// Built last, with the menu root as the object to disable; only the LoadingScene
			// component is kept.
			effect.loadingScene = Loading(menu.transform).GetComponent<LoadingScene>();
		}

		public static UIStateToggleBtn SoundToggle(GameObject parent, Options options)
		{
			// Placed at (-200, -200) and calling Options.EnableSound.
			UIStateToggleBtn toggle = Make.Button<UIStateToggleBtn>(parent, "Sound", options, "EnableSound", "", -200, -200);
			// States and labels share indexes: index 0 is ON with the label "Sound: on", index 1
			// is OFF.
			toggle.states = new string[] { "ON", "OFF" };
			toggle.stateLabels = new string[] { "Sound: on", "Sound: off" };
			return toggle;
		}

		public static void ChooseItem()
		{
			MainCamera();
			Music(MenuMusic);
			GameObject go = Screen("ChooseItem");
			ChooseItemManager manager = go.AddComponent<ChooseItemManager>();
			manager.normalIconSize = 1;
			manager.largeIconSize = 1.5f;
			// A single parentless icon sprite becomes the icon prefab.
			GameObject icon = Make.Sprite<SimpleSprite>(null, "LevelIcon").gameObject;
			manager.iconPrefab = Make.Prefab(icon);

			// Each Icon entry pairs a group with its slot, in this array's order.
			ItemData.ItemGroup[] consumables = { ItemData.ItemGroup.Fairy, ItemData.ItemGroup.ExtraLife, ItemData.ItemGroup.Boost1, ItemData.ItemGroup.Boost2, ItemData.ItemGroup.Boost3 };
			manager.consumableIcons = new ChooseItemManager.Icon[consumables.Length];
			for (int i = 0; i < consumables.Length; i++)
			{
				string name = consumables[i].ToString();
				// Slots sit 100 units apart on y -150: for i from 0 to 4, x is -200, -100, 0, 100
				// and 200. Each slot has a count text starting at 0 and a button calling
				// ConsumableClick.
				GameObject slot = Make.Obj(name + "Icon", go, -200 + 100 * i, -150);
				Make.Text(slot, name + "Count", "0");
				manager.consumableIcons[i] = new ChooseItemManager.Icon { group = consumables[i], obj = slot.transform };
				Make.CallButton(slot, name, manager, "ConsumableClick", name, name);
			}

			ItemData.ItemGroup[] equips = { ItemData.ItemGroup.Amulet, ItemData.ItemGroup.Glove, ItemData.ItemGroup.Mask };
			manager.equipIcons = new ChooseItemManager.Icon[equips.Length];
			for (int i = 0; i < equips.Length; i++)
			{
				string name = equips[i].ToString();
				// Equipment slots use x = -100 + 100 * i, giving -100, 0 and 100 on y 0. They have
				// no count text, and their buttons call ItemClick.
				GameObject slot = Make.Obj(name + "Icon", go, -100 + 100 * i, 0);
				manager.equipIcons[i] = new ChooseItemManager.Icon { group = equips[i], obj = slot.transform };
				Make.CallButton(go, name, manager, "ItemClick", name, name);
			}
			// The empty slot sits above at (0, 150), and its button also calls ItemClick.
			manager.emptyEquip = Make.Obj("EmptyIcon", go, 0, 150).transform;
			Make.CallButton(go, "Empty", manager, "ItemClick", "No item", "Empty");
			Make.KeyButton(go, "StartGame", manager, "StartGame", "StartGame", 200, -250);
			Make.KeyButton(go, "Back", manager, "Back", "Back", -200, -250);
			// This screen keeps the loading screen's GameObject rather than its LoadingScene, and
			// disables this screen's root.
			manager.loadingScene = Loading(go.transform);
		}

		public static void Equip()
		{
			MainCamera();
			Music(MenuMusic);
			GameObject go = Screen("Store");
			InventoryEquipmentManager store = go.AddComponent<InventoryEquipmentManager>();
			// Coin total text at (300, 280), starting at 0. The coin symbol follows it as its
			// otherText, and the popup and the buy manager share this same text.
			store.credits = Make.Text(go, "Coins", "0", null, 300, 280);
			RelativeText coinSymbol = Make.Sprite<RelativeText>(go, "CoinsSymbol");
			coinSymbol.otherText = store.credits;
			coinSymbol.characterSize = 0.01f;
			store.facebookFreeItem = Make.Material("FacebookFreeItem");
			GameObject list = Make.Obj("List", go);
			store.scrollList = list.AddComponent<UIScrollList>();
			list.AddComponent<UIScrollListTapCheck>();
			// Item and equipment rows come back already as prefabs; title rows are wrapped here
			// because TitleRow returns a plain object.
			store.itemPrefab = ItemRow().transform;
			store.equipPrefab = EquipRow().transform;
			store.itemTitlePrefab = Make.Prefab(TitleRow("ItemsTitle", "StoreItems")).transform;
			store.equipTitlePrefab = Make.Prefab(TitleRow("EquipmentsTitle", "StoreEquipments")).transform;

			UIBtnLoadScene back = Make.SceneButton(go, "BackButton", "StartMenuScene", "Back");
			UIBtnLoadScene getCoins = Make.SceneButton(go, "GetCoins", "CoinsScene", "Get coins");

			// The popup and the BuyItemManager reference each other. The popup also gets the
			// store's list, both scene buttons and the coin text.
			GameObject popupObject = Make.Obj("Popup", go, 0, 0, -1);
			BuyItemManager buy = go.AddComponent<BuyItemManager>();
			Popup popup = popupObject.AddComponent<Popup>();
			store.popup = popup;
			popup.scrollList = store.scrollList;
			popup.back = back;
			popup.getCoins = getCoins;
			popup.credits = store.credits;
			popup.youHave = Make.Text(popupObject, "YouHave", "", "YouHave", 0, 100);
			popup.noCoins = Make.Text(popupObject, "NoCoins", "", "NoCoins", 0, -60);
			popup.status = Make.Obj("Status", popupObject);
			popup.buyManager = buy;
			Make.Text(popupObject, "Name", "");
			Make.Text(popupObject, "Price", "");
			Make.Sprite<SimpleSprite>(popupObject, "Item");
			Make.Text(popupObject, "FullText", "", "");
			buy.popup = popup;
			buy.credits = store.credits;
			// The Buy button targets BuyItemManager.Buy and is kept as its buyButton; Close calls
			// Popup.HidePopup.
			buy.buyButton = Make.KeyButton(popupObject, "BuyButton", buy, "Buy", "Buy", 0, -100);
			Make.KeyButton(popupObject, "Close", popup, "HidePopup", "Close", 100, -100);
		}

		/// <summary>
		/// A store row for an item on sale.
		/// </summary>
		static GameObject ItemRow()
		{
			GameObject row = Make.Obj("ItemRow", (Transform) null);
			row.AddComponent<Item>();
			row.AddComponent<UIListItem>();
			// Both row kinds carry a UIListItem and a 600 by 60 box, so they can go into the
			// store's UIScrollList.
			Make.Box(row, Vector3.zero, new Vector3(600, 60, 1), false);
			Make.Text(row, "Name", "", "");
			Make.Text(row, "Description", "", "");
			Make.Text(row, "Price", "");
			GameObject discount = Make.Sprite<SimpleSprite>(row, "Discount").gameObject;
			Make.Text(discount, "Percent", "");
			Make.Sprite<SimpleSprite>(row, "Box");
			Make.Text(row, "ExtraInfo", "", "StoreFree");
			Make.Sprite(row, "CoinSymbol");
			return Make.Prefab(row);
		}

		/// <summary>
		/// A store row for a bought equipment item, with its equip toggle.
		/// </summary>
		static GameObject EquipRow()
		{
			GameObject row = Make.Obj("EquipRow", (Transform) null);
			row.AddComponent<Equipment>();
			row.AddComponent<UIListItem>();
			Make.Box(row, Vector3.zero, new Vector3(600, 60, 1), false);
			Make.Text(row, "Name", "", "");
			Make.Text(row, "Description", "", "");
			GameObject checkbox = Make.Sprite<SimpleSprite>(row, "Checkbox").gameObject;
			checkbox.AddComponent<Checkbox>();
			// The check mark's renderer starts off.
			Make.Sprite(checkbox, "Check").GetComponent<MeshRenderer>().enabled = false;
			UIStateToggleBtn toggle = Make.Button<UIStateToggleBtn>(row, "Button", null, null, "");
			// Both arrays share indexes: 0 is Equip, 1 is Unequip.
			toggle.states = new string[] { "Equip", "Unequip" };
			toggle.stateLabels = new string[] { "Equip", "Unequip" };
			toggle.gameObject.AddComponent<LanguageToogleButton>();
			return Make.Prefab(row);
		}

		/// <summary>
		/// Unlike the other row builders, this returns the object without making it a prefab; Equip
		/// does that.
		/// </summary>
		static GameObject TitleRow(string name, string key)
		{
			GameObject row = Make.Obj(name, (Transform) null);
			Make.Text(row, "Title", "", key);
			return row;
		}

		public static void Coins()
		{
			MainCamera();
			Music(MenuMusic);
			GameObject go = Screen("CoinShop");
			ButtonManager shop = go.AddComponent<ButtonManager>();
			shop.totalCoins = Make.Text(go, "TotalCoins", "0", null, 300, 280);
			// The coin icon sits between the ShopSign sprite on its left and the coin total text
			// on its right.
			AlignBetweenObjects coin = Make.Sprite<AlignBetweenObjects>(go, "CoinIcon", 0, 280);
			coin.leftObject = Make.Sprite(go, "ShopSign", -200, 280).transform;
			coin.rightObject = shop.totalCoins.transform;
			// Five packs, i from 1 to 5, at y = 200 - 80 * i: 120, 40, -40, -120 and -200, each
			// calling BuyPack1 to BuyPack5.
			for (int i = 1; i <= 5; i++)
			{
				UIButton pack = Make.Button(go, "BuyCoins" + i, shop, "BuyPack" + i, null, 0, 200 - 80 * i);
				Make.Text(pack.gameObject, "Name", "", "CoinPack" + i);
				Make.Text(pack.gameObject, "Credits", "");
				// Product indexes start at 0 while pack numbers start at 1. Invariant culture with
				// "0.00" always prints a point and two decimals, so 1.5 shows as $1.50 even on a
				// comma locale.
				Make.Text(pack.gameObject, "Price", "$" + InAppPurchase.GetProduct(i - 1).Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			}
			// Back returns to EquipScene, the store, not to the start menu.
			Make.SceneButton(go, "Back", "EquipScene", "Back");
		}

		public static void Missions()
		{
			MainCamera();
			Music(MenuMusic);
			GameObject go = Screen("MissionsScreen");
			MissionsManager missions = go.AddComponent<MissionsManager>();
			// A card with a null parent, named MissionCard, becomes the template prefab.
			missions.prefab = Make.Prefab(MissionCard(null, "MissionCard").gameObject);
			missions.scrollList = Make.Add<UIScrollList>(go, "List");
			// The list component starts disabled.
			missions.scrollList.enabled = false;
			Make.SceneButton(go, "Back", "StartMenuScene", "Back");
		}

		/// <summary>
		/// A mission's title, description, icon with its check and coin badge.
		/// </summary>
		public static UIMission MissionCard(GameObject parent, string name, float y = 0)
		{
			// Missions passes a null parent for its template; Results passes y values of 50, 0 and
			// -50.
			GameObject card = Make.Obj(name, parent, 0, y);
			UIMission mission = card.AddComponent<UIMission>();
			mission.title = Make.Text(card, "Title", "").gameObject;
			mission.description = Make.Text(card, "Description", "").gameObject;
			mission.icon = Make.Sprite(card, "Icon");
			mission.icon.AddComponent<Checkbox>();
			// The check text and the coin badge start hidden: the text's renderer is off and the
			// coins object is inactive.
			Make.Text(mission.icon, "Check", "[x]").renderer.enabled = false;
			mission.coins = Make.Text(card, "Coins", "+300").gameObject;
			mission.coins.active = false;
			return mission;
		}

		public static void Credits()
		{
			// Size 10 shows only 20 world units tall, against 640 in the other scenes;
			// CreditsCamera gets this camera.
			GameObject camera = MainCamera(10);
			camera.AddComponent<CreditsCamera>().cam = camera.camera;
			Music(MenuMusic);
			GameObject go = Screen("CreditsRoll");
			TextAnimation roll = go.AddComponent<TextAnimation>();
			roll.height = 20;
			roll.speed = 2;
			Make.Text(go, "CreditsText", "", "CreditsText");
			// The Back button lives under its own root, CreditsMenu, not under the rolling screen
			// root.
			Make.SceneButton(Make.Obj("CreditsMenu", (Transform) null), "Back", "StartMenuScene", "Back");
		}

		public static void Results()
		{
			MainCamera();
			Music(MenuMusic);
			GameObject go = Screen("Results");
			ResultsManager results = go.AddComponent<ResultsManager>();
			// Stats are 30 units apart from y 200 down to 110, each starting at 0.
			results.meters = Make.Text(go, "Meters", "0", null, 0, 200);
			results.collected = Make.Text(go, "Crystals", "0", null, 0, 170);
			results.bestRun = Make.Text(go, "BestRun", "0", null, 0, 140);
			results.totalCoins = Make.Text(go, "TotalCoins", "0", null, 0, 110);
			results.newBest = Make.Sprite<SimpleSprite>(go, "NewBest");
			// The new best badge carries its own SpriteText reading "New best!".
			results.newBest.gameObject.AddComponent<SpriteText>().Text = "New best!";
			results.mission1 = MissionCard(go, "Mission1", 50);
			results.mission2 = MissionCard(go, "Mission2", 0);
			results.mission3 = MissionCard(go, "Mission3", -50);
			// Bottom row at y -150: Store at x -150, PlayAgain at 0 and Ranking at 150, all
			// handled by ResultsManager.
			Make.KeyButton(go, "PlayAgain", results, "PlayAgain", "PlayAgain", 0, -150);
			Make.KeyButton(go, "Store", results, "OpenStore", "OpenStore", -150, -150);
			Make.KeyButton(go, "Ranking", results, "OpenRanking", "OpenRanking", 150, -150);
			// The offer popup is a separate root, built inactive, not a child of the results
			// screen.
			results.offerItemPopup = OfferPopup();
			results.loadingScene = Loading(go.transform).GetComponent<LoadingScene>();
		}

		static OfferItemPopup OfferPopup()
		{
			GameObject go = Make.Obj("Offer", (Transform) null, 0, 0, -1);
			OfferItemPopup offer = go.AddComponent<OfferItemPopup>();
			offer.background = Make.Sprite(go, "OfferBackground").transform;
			// Name and description are kept as their LanguageText components; the price stays a
			// plain text.
			offer.itemName = Make.Text(go, "OfferName", "", "").GetComponent<LanguageText>();
			offer.itemDescription = Make.Text(go, "OfferDescription", "", "").GetComponent<LanguageText>();
			offer.itemPrice = Make.Text(go, "OfferPrice", "");
			offer.itemIcon = Make.Sprite<SimpleSprite>(go, "OfferIcon");
			// Both buttons call ButtonClick on the popup; only their other arguments tell Buy from
			// Close.
			offer.buyButton = Make.CallButton(go, "OfferBuy", offer, "ButtonClick", "Buy", "Buy");
			offer.closeButton = Make.CallButton(go, "OfferClose", offer, "ButtonClick", "Close", "Close");
			// Returned inactive, together with its children.
			go.SetActiveRecursively(false);
			return offer;
		}
	}
}
