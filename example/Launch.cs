/*
 * Builds the objects that persist across scenes and fills them with the game's data. Everything is
 * made inside the callback given to Engine.Build and placed under one root tagged "Persistent".
 * The root holds the profile, flow, language and prefab library components. Its children hold
 * sounds, coin packs, inventory items and missions, each built by its own method from parallel
 * arrays or from the families table, so every entry in those tables must stay in step with its
 * neighbours.
 */
using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The objects that live across scenes, built once at launch under the PersistentObject, with
	/// the game's data that they hold: the items and their prices, the missions, the coin packs.
	/// </summary>
	static class Launch
	{
		public static void Persistent()
		{
			Engine.Build(() =>
			{
				GameObject root = Make.Obj("Persistent", (Transform) null);
				root.tag = "Persistent";
				root.AddComponent<PersistentObject>().appPackageName = "com.example.runner";
				root.AddComponent<Profile>();
				root.AddComponent<GameResult>();
				root.AddComponent<InterfaceFlow>();
				root.AddComponent<Alert>();
				root.AddComponent<FakeDeltaTime>();
				root.AddComponent<PlatformLeaderboard>();
				LanguageManager languages = root.AddComponent<LanguageManager>();
				// The one region font: a 1024 by 1024 material, line spacing 1.3, and characters
				// scaled to 0.8.
				RegionFont japanese = Make.Add<RegionFont>(root, "JapaneseFont");
				japanese.region = "Japanese";
				japanese.font = Make.Font;
				japanese.material = Make.Material("JapaneseFont", 1024, 1024);
				japanese.coordinates = new TextAsset("japanese font coordinates");
				japanese.lineSpacing = 1.3f;
				japanese.characterSizeMultipler = 0.8f;
				languages.fonts = new RegionFont[] { japanese };
				PrefabLib prefabs = root.AddComponent<PrefabLib>();
				// keys and prefabs are parallel lists: key index 0, "Clouds", names prefab index
				// 0.
				prefabs.keys = new System.Collections.Generic.List<string> { "Clouds" };
				prefabs.prefabs = new System.Collections.Generic.List<GameObject> { Make.Prefab(Make.Sprite(null, "Clouds", 0, 200)) };

				GameObject music = Make.Obj("BackgroundMusic", root);
				Make.Audio(music, "none");
				music.AddComponent<BackgroundMusic>();

				// The data children are added after the root's components, each under its own
				// named object.
				Sounds(Make.Obj("Sounds", root));
				Store(Make.Obj("InAppPurchase", root));
				Inventory(Make.Obj("Inventory", root));
				Missions(Make.Obj("Missions", root));
			});
		}

		static void Sounds(GameObject go)
		{
			AudioControl audio = go.AddComponent<AudioControl>();
			audio.crystalAudio = Make.Audio(go, "crystal");
			audio.powerUpAudio = Make.Audio(go, "powerUp");
			audio.colideEnemyAudio = Make.Audio(go, "colideEnemy");
			audio.missionFeedbackAudio = Make.Audio(go, "missionFeedback");
			audio.characterDeathAudio = Make.Audio(go, "characterDeath");
			audio.landingAudio = Make.Audio(go, "landing");
			audio.jumpAudio = Make.Audio(go, "jump");
			audio.flyAudio = Make.Audio(go, "fly");
			audio.neutralizeEnemyAudio = Make.Audio(go, "neutralizeEnemy");
			audio.specialAttack = Make.Audio(go, "specialAttack");
			audio.steppedEnemy = Make.Audio(go, "steppedEnemy");
			audio.missionGoal = Make.Audio(go, "missionGoal");
			audio.menuGo = Make.Audio(go, "menuGo");
			audio.menuBack = Make.Audio(go, "menuBack");
		}

		/// <summary>
		/// The coin packs of the shop, in shop order; the first is the one offered when coins run short.
		/// </summary>
		static void Store(GameObject go)
		{
			InAppPurchase purchase = go.AddComponent<InAppPurchase>();
			purchase.billing = go.AddComponent<VivaRed>();
			purchase.publisher = go.AddComponent<Publisher>();
			purchase.publisher.products = new System.Collections.Generic.List<Product>();
			// coins and prices are read by the same index and must be the same length. For
			// example, i = 2 gives id "coins.pack3" with 6000 coins at 3.99.
			int[] coins = { 1000, 2500, 6000, 15000, 40000 };
			float[] prices = { 0.99f, 1.99f, 3.99f, 7.99f, 19.99f };
			for (int i = 0; i < coins.Length; i++)
			{
				Product product = new Product();
				product.id = "coins.pack" + (i + 1);
				product.coins = coins[i];
				product.price = prices[i];
				purchase.publisher.products.Add(product);
			}
		}

		/// <summary>
		/// Consumables first, in the order the profile saves their counts, then the equipment.
		/// </summary>
		static void Inventory(GameObject go)
		{
			go.AddComponent<InventoryDispatcher>();
			Consumable(go, ItemData.ItemGroup.Fairy, 300);
			Consumable(go, ItemData.ItemGroup.ExtraLife, 200);
			Consumable(go, ItemData.ItemGroup.Boost1, 100);
			Consumable(go, ItemData.ItemGroup.Boost2, 200);
			Consumable(go, ItemData.ItemGroup.Boost3, 400);
			// Price by level, where level n costs prices[n - 1]; for example, Glove3 costs 2000.
			int[] prices = { 500, 1000, 2000, 4000, 8000 };
			// Three groups of five levels make fifteen equipment objects, each named group plus
			// level, such as Mask4.
			foreach (ItemData.ItemGroup group in new[] { ItemData.ItemGroup.Amulet, ItemData.ItemGroup.Glove, ItemData.ItemGroup.Mask })
				for (int level = 1; level <= 5; level++)
				{
					EquipmentItemData item = Make.Obj(group.ToString() + level, go).AddComponent<EquipmentItemData>();
					item.group = group;
					item.level = level;
					item.normalPrice = prices[level - 1];
					item.itemName = group.ToString() + level;
					// Adding a string to the enum uses its name, so these keys read like
					// "AmuletShort2", "AmuletDesc" and "AmuletOffer".
					item.littleDescription = group + "Short" + level;
					item.description = group + "Desc";
					item.offerItemDescription = group + "Offer";
					item.gotEquipTexts = new string[] { "Got" + group, "Got" + group + "Desc" };
					item.icon = Make.Material(group.ToString() + level, 64, 64);
					item.largeIcon = Make.Texture(group + "Large" + level, 256, 256);
					item.smallIcon = Make.Texture(group + "Small" + level, 32, 32);
				}
		}

		/// <summary>
		/// A consumable takes its object name from the group, and its text keys take the form
		/// "Item" + group, such as "ItemFairy" and "ItemFairyDesc".
		/// </summary>
		static void Consumable(GameObject parent, ItemData.ItemGroup group, int price)
		{
			ConsumableItemData item = Make.Obj(group.ToString(), parent).AddComponent<ConsumableItemData>();
			item.group = group;
			item.normalPrice = price;
			item.itemName = "Item" + group;
			item.description = "Item" + group + "Desc";
			item.icon = Make.Material(group.ToString());
		}

		/// <summary>
		/// Each family of missions: its detector in the game's code when there is one, the field it
		/// reads and the goal of each of the five levels.
		/// </summary>
		static readonly object[][] families =
		{
			new object[] { "DoubleJumper", typeof(DoubleJumper), "doubleJumps", new[] { 5, 10, 20, 35, 50 }, "Double jump {0} times" },
			new object[] { "Energized", typeof(Energized), "crystals", new[] { 50, 100, 200, 350, 500 }, "Collect {0} crystals in a run" },
			new object[] { "SuchAGoodSoul", typeof(SuchAGoodSoul), "neutralizedEnemies", new[] { 3, 10, 25, 50, 100 }, "Neutralize {0} enemies" },
			new object[] { "ProfessionalRunner", typeof(ProfessionalRunner), "distance", new[] { 500, 1000, 2000, 3000, 5000 }, "Run {0} m in a run" },
			new object[] { "FeelThePower", typeof(FeelThePower), "powerUps", new[] { 1, 3, 5, 8, 12 }, "Pick up {0} power-ups" },
			new object[] { "ArtifactUser", null, null, new[] { 1, 2, 3, 4, 5 }, "Use {0} items in a run" },
			new object[] { "FlightMaster", typeof(FlightMaster), "distance", new[] { 200, 500, 1000, 2000, 3000 }, "Fly {0} m" },
			new object[] { "LivingOnTheEdge", typeof(LivingOnTheEdge), "edgeJumps", new[] { 3, 5, 10, 15, 25 }, "Jump from the edge {0} times" },
			new object[] { "Neutralizator", typeof(Neutralizator), "neutralizedEnemies", new[] { 3, 5, 10, 15, 20 }, "Neutralize {0} enemies with Nature's Essence" },
			new object[] { "LikeANinja", typeof(LikeANinja), "evadedEnemies", new[] { 10, 20, 40, 60, 100 }, "Pass {0} enemies untouched" },
			new object[] { "ToughRunner", typeof(ToughRunner), "distance", new[] { 300, 600, 1000, 1500, 2500 }, "Run {0} m with no stone or power-up" },
			new object[] { "EagleHunter", typeof(EagleHunter), "crystals", new[] { 2, 5, 10, 15, 25 }, "Collect {0} crystals while flying" },
			new object[] { "IntentionallyBad", null, null, new[] { 1, 2, 3, 4, 5 }, "Fall {0} times at the start" },
			new object[] { "DashMaster", null, null, new[] { 1, 2, 3, 4, 5 }, "Dash {0} times in a run" },
			new object[] { "Gymnast", typeof(Up), "offScreenExpected", new[] { 1, 3, 5, 10, 20 }, "Jump above the screen {0} times" },
			new object[] { "SafeLanding", typeof(SafeLanding), "extensions", new[] { 1, 3, 5, 10, 20 }, "Use {0} extensions" },
			new object[] { "EnemyStomper", null, null, new[] { 3, 10, 20, 35, 50 }, "Stomp {0} enemies" },
			new object[] { "DoubleHitter", null, null, new[] { 1, 3, 5, 8, 12 }, "Neutralize two enemies at once {0} times" },
		};

		/// <summary>
		/// Reads each row of families by position: 0 is the name, 1 the detector type or null, 2
		/// the field name, 3 the five goals and 4 the description format. Eighteen rows of five
		/// levels make ninety missions.
		/// </summary>
		static void Missions(GameObject go)
		{
			go.AddComponent<MissionManager>();
			foreach (object[] family in families)
				for (int level = 1; level <= 5; level++)
				{
					// For example, "Energized" at level 3 gives the id "Energized3", goal 200 and
					// the description "Collect 200 crystals in a run".
					string id = (string) family[0] + level;
					GameObject missionObject = Make.Obj(id, go);
					Mission mission = missionObject.AddComponent<Mission>();
					mission.ID = id;
					mission.Title = Words((string) family[0]) + " " + level;
					int goal = ((int[]) family[3])[level - 1];
					mission.Description = string.Format((string) family[4], goal);
					mission.Icon = Make.Material("Mission" + family[0]);
					// Missions and their detectors start disabled.
					mission.enabled = false;
					Type detector = (Type) family[1];
					// Rows with no type get only the Mission component and no detector.
					if (detector == null) continue;
					MonoBehaviour component = (MonoBehaviour) missionObject.AddComponent(detector);
					// GetField finds only public instance fields. A missing field name gives null
					// and throws here, and the field must accept an int goal, or SetValue throws.
					detector.GetField((string) family[2]).SetValue(component, goal);
					component.enabled = false;
				}
		}

		static string Words(string name)
		{
			// Puts a space between a lower-case and an upper-case letter, and before an upper-case
			// letter that starts a new word after another capital. For example, "SuchAGoodSoul"
			// becomes "Such A Good Soul", and "LikeANinja" becomes "Like A Ninja".
			return System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
		}
	}
}
