/*
 * Builds the whole run scene in code: the GUI camera and HUD, the run's managers and levels, the
 * character with its effects and equipment, the platform and trunk generators with the prefabs
 * they spawn, and the cameras and ambience. Build is the only entry point and calls the other
 * builders in a fixed order, because later steps read what earlier ones made. The static glow
 * material must exist before Prefabs is constructed, the character before its avatar changes and
 * godrays, and the platforms before the tutorial. A single Prefabs instance is created in Build
 * and shared by every builder that places pickups, enemies or particles.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The run: the GUI first (the HUD clears its events when it wakes, before the character
	/// subscribes), then the run's managers, the character, the platforms and trunks with their
	/// prefabs, and the cameras.
	/// </summary>
	static class GameScene
	{
		/// <summary>
		/// Kept across calls to Build: the clip is only created while it is still null, so a second
		/// Build reuses the same clip.
		/// </summary>
		static AudioClip gameMusic;
		/// <summary>
		/// Replaced on every Build; Prefabs.Pickup and the tribal mask read this field, so it must
		/// be assigned before those run.
		/// </summary>
		static Material glow;

		public static void Build()
		{
			if (gameMusic == null) gameMusic = new AudioClip { name = "GameMusic" };
			// Assigned before new Prefabs() further down, because every pickup prefab takes this
			// material for its glow sprite.
			glow = Make.Material("Glow");
			glow.color = Color.white;
			Make.Obj("Music", (Transform) null).AddComponent<StartBackgroundMusic>().musicClip = gameMusic;

			// The GUI camera sits far from the world at x -5000, so the HUD it renders stays apart
			// from the gameplay objects.
			GameObject guiCamera = Make.Camera("GUICamera", -5000, 0, -10).gameObject;
			guiCamera.camera.orthographic = true;
			// An orthographic size of 320 makes the view span y -320 to 320, so HUD items at y 280
			// sit near the top edge and the buttons at y -250 near the bottom.
			guiCamera.camera.orthographicSize = 320;
			HUD hud = Hud(guiCamera);

			// The managers sit on one object, and the levels are added to it as well by NewLevel.
			GameObject world = Make.Obj("Run", (Transform) null);
			GameManager game = world.AddComponent<GameManager>();
			game.initialLives = 3;
			game.storage = Make.Obj("Storage", (Transform) null).transform;
			world.AddComponent<LifeManager>();
			world.AddComponent<SpecialSkillsManager>();
			LevelManager levels = world.AddComponent<LevelManager>();
			// One level per mode with the distance it covers and its speed factor, in order from
			// EASY to EXTREME. EXTREME's distance of 1000000 is far beyond the others.
			levels.levels = new List<Level>
			{
				NewLevel(world, global::Level.EASY, 300, 1),
				NewLevel(world, global::Level.MEDIUM, 800, 1.1f),
				NewLevel(world, global::Level.HARD, 1500, 1.1f),
				NewLevel(world, global::Level.EXTREME, 1000000, 1.1f),
			};

			// Built once and passed to the character, platforms, trunks, tutorial, cameras and
			// ambience, so they all refer to the same prefab objects.
			Prefabs prefabs = new Prefabs();
			Character character = NewCharacter(prefabs);
			game.character = character;
			// Must follow NewCharacter, because it reads the character's running mesh material and
			// its StartingBoost component.
			AvatarChanges(world, character);

			PlatformController platforms = Platforms(prefabs);
			TrunkController trunks = Trunks(prefabs);
			GameObject runningBackground = Backgrounds("RunningBackground");
			GameObject flyingBackground = Backgrounds("FlyingBackground");
			// The flying background starts hidden; only the running scenery is shown at the start
			// of a run.
			flyingBackground.SetActiveRecursively(false);
			game.platformScenery = new GameManager.Scenery { controller = platforms, background = runningBackground };
			game.trunkScenery = new GameManager.Scenery { controller = trunks, background = flyingBackground };

			// Relies on Platforms having added a TutorialPlatform to the initial platform; without
			// it this passes null on to Gui.
			Gui(guiCamera, hud, character, platforms.initialPlatform.GetComponent<TutorialPlatform>(), prefabs);
			// Cameras looks up the children named "Front" and "Back" that Backgrounds created
			// under the flying background.
			Cameras(character, flyingBackground, prefabs);
			Ambience(prefabs);
		}

		static Level NewLevel(GameObject parent, string mode, float distance, float speedIncrease)
		{
			// `global::` reaches the level mode strings outside this namespace. The mode is used
			// both as the child's name and as its mode field.
			Level level = Make.Add<Level>(parent, mode);
			level.mode = mode;
			level.distance = distance;
			level.speedIncrease = speedIncrease;
			return level;
		}

		// ---- GUI ----

		static HUD Hud(GameObject guiCamera)
		{
			GameObject go = Make.Obj("HUD", guiCamera);
			HUD hud = go.AddComponent<HUD>();
			// Jump sits at the bottom left and Attack at the bottom right of the 640-tall GUI
			// view. Both get a ControlButton, which HUD keeps in place of the UIButton.
			hud.moveButton = Make.Button(go, "MoveButton", null, null, "Jump", -400, -250).gameObject.AddComponent<ControlButton>();
			hud.attackButton = Make.Button(go, "AttackButton", null, null, "Attack", 400, -250).gameObject.AddComponent<ControlButton>();
			hud.score = Make.Text(go, "Score", "0", null, -400, 280);
			hud.distance = Make.Text(go, "Distance", "0 m", null, 0, 280);
			GameObject wood = Make.Obj("Wood", go, 300, 280);
			// Five life icons, spaced 30 units apart under Wood: for i = 1..5 the local x is 30,
			// 60, 90, 120, 150, added to Wood's x of 300.
			for (int i = 1; i <= 5; i++)
			{
				UIStateToggleBtn life = Make.Button<UIStateToggleBtn>(wood, "Life" + i, null, null, "", 30 * i, 0);
				// State 0 "On" shows "life" and state 1 "Off" shows "-", so a lost life changes
				// the icon's label to "-".
				life.states = new string[] { "On", "Off" };
				life.stateLabels = new string[] { "life", "-" };
				life.gameObject.AddComponent<Life>();
			}
			hud.continueFairy = Make.Button<UIStateToggleBtn>(go, "ContinueFairy", null, null, "", 200, 280);
			hud.continueFairy.stateLabels = new string[] { "fairy", "-" };
			// Starts in state 1, which is labelled "-", so the fairy shows as unavailable until it
			// is switched on.
			hud.continueFairy.SetToggleState(1);
			hud.equipIcon = Make.Sprite<SimpleSprite>(go, "EquipIcon", 150, 280);
			// These are the two touch buttons listed for hiding when playing on PC.
			hud.hideButtonsOnPC = new Transform[] { hud.moveButton.transform, hud.attackButton.transform };
			return hud;
		}

		/// <summary>
		/// Wires the popups to the HUD's buttons and to each other. Pause, help and continue all
		/// receive the same move, attack and pause buttons, and help also receives the pause
		/// control and the mission panel.
		/// </summary>
		static void Gui(GameObject guiCamera, HUD hud, Character character, TutorialPlatform tutorialPlatform, Prefabs prefabs)
		{
			// The HUD holds ControlButtons; the UIButton sits on the same object and is what the
			// popups receive.
			UIButton move = hud.moveButton.GetComponent<UIButton>();
			UIButton attack = hud.attackButton.GetComponent<UIButton>();

			GameObject missionsPanel = Make.Obj("MissionsPanel", guiCamera);
			CurrentMissions current = missionsPanel.AddComponent<CurrentMissions>();
			current.actionButton = move;
			current.specialButton = attack;
			// Three mission cards stacked at y 100, 50 and 0, with the Go button below them at y
			// -100.
			current.mission1 = Menus.MissionCard(missionsPanel, "Mission1", 100);
			current.mission2 = Menus.MissionCard(missionsPanel, "Mission2", 50);
			current.mission3 = Menus.MissionCard(missionsPanel, "Mission3", 0);
			Make.KeyButton(missionsPanel, "Go", current, "Play", "Go", 0, -100);

			GameObject pauseObject = Make.Obj("PausePopup", guiCamera);
			PauseControl pause = pauseObject.AddComponent<PauseControl>();
			// Made after the pause control so that the button can call its "Pause" method. It
			// lives on the HUD object, and the HUD, the mission panel and the pause control all
			// keep a reference to it.
			UIButton pauseButton = Make.Button(hud.gameObject, "PauseButton", pause, "Pause", "Pause", 400, 280);
			hud.pauseButton = pauseButton.transform;
			current.pauseButton = pauseButton;
			pause.specialButton = attack;
			pause.actionButton = move;
			pause.pauseButton = pauseButton;
			pause.missionsTransform = missionsPanel.transform;
			Make.Text(pauseObject, "PauseTitle", "", "Paused", 0, 150);
			Make.KeyButton(pauseObject, "Resume", pause, "Unpause", "Resume", 0, 50);
			Make.KeyButton(pauseObject, "Retry", pause, "Retry", "Retry", 0, 0);
			Make.KeyButton(pauseObject, "Quit", pause, "Quit", "Quit", 0, -50);
			// The sound toggle and the Options that it drives are wired to each other, and pause
			// keeps the Options as its sound button.
			Options options = Make.Add<Options>(pauseObject, "PauseOptions");
			options.toogleBtn = Menus.SoundToggle(pauseObject, options);
			pause.enableSoundButton = options;

			GameObject tutorialObject = Make.Obj("Tutorial", guiCamera);
			Tutorial tutorial = tutorialObject.AddComponent<Tutorial>();
			// Although the toggle drives the tutorial, it lives in the pause popup at (200, -200)
			// and calls the tutorial's ChangeButtonState.
			tutorial.button = Make.Button<UIStateToggleBtn>(pauseObject, "TutorialToggle", tutorial, "ChangeButtonState", "", 200, -200);
			tutorial.button.stateLabels = new string[] { "Tutorial: on", "Tutorial: off" };

			GameObject helpObject = Make.Obj("HelpPopup", guiCamera);
			HelpPopupControl help = helpObject.AddComponent<HelpPopupControl>();
			help.pausePopup = pause;
			help.specialButton = attack;
			help.actionButton = move;
			help.pauseButton = pauseButton;
			help.currentMissions = current;
			// The help texts and buttons are created while the popup is still active; the whole
			// popup is switched off afterwards, together with its children.
			Make.Text(helpObject, "terrainHelp", "", "HelpTerrain");
			Make.Text(helpObject, "flyHelp", "", "HelpFly");
			help.pcInstructions = Make.Text(helpObject, "PcInstructions", "", "HelpPc", 0, -40).transform;
			Make.KeyButton(helpObject, "HelpPlay", help, "Play", "Resume", 0, -100);
			Make.KeyButton(helpObject, "HelpBack", help, "Back", "Back", 100, -100);
			helpObject.SetActiveRecursively(false);
			// Help opens from two places: from the pause popup through ShowHelpFromPause, and from
			// the HUD through ShowHelp.
			Make.KeyButton(pauseObject, "Help", help, "ShowHelpFromPause", "Help", 0, -100);
			Make.KeyButton(hud.gameObject, "HelpButton", help, "ShowHelp", "Help", 300, 230);
			pause.helpTransform = helpObject.transform;

			GameObject continueObject = Make.Obj("ContinuePopup", guiCamera);
			ContinuePopupControl continuePopup = continueObject.AddComponent<ContinuePopupControl>();
			continuePopup.pauseControl = pause;
			continuePopup.specialButton = attack;
			continuePopup.actionButton = move;
			continuePopup.pauseButton = pauseButton;
			Make.Text(continueObject, "ContinueText", "", "Continue", 0, 50);
			Make.KeyButton(continueObject, "Yes", continuePopup, "Yes", "Yes", -60, 0);
			Make.KeyButton(continueObject, "No", continuePopup, "No", "No", 60, 0);

			Consumables(guiCamera);
			RandomEquipInfo(guiCamera);

			GameObject infoObject = Make.Obj("TutorialInfo", guiCamera);
			TutorialInfo info = infoObject.AddComponent<TutorialInfo>();
			info.infoText = Make.Text(infoObject, "TutorialText", "", "").GetComponent<LanguageText>();
			GameObject highlight = Make.Sprite(infoObject, "Highlight");
			// A 50 by 50 trigger box on the highlight object, which then starts inactive.
			Make.Box(highlight, Vector3.zero, new Vector3(50, 50, 1), true);
			info.highlight = highlight.AddComponent<TutorialHighlight>();
			highlight.active = false;

			GameObject dialogObject = Make.Obj("MissionDialog", guiCamera, 0, 340);
			// The dialog sits at y 340, just above the top of the 320-size GUI view.
			dialogObject.AddComponent<MissionDialog>().uiMission = Menus.MissionCard(dialogObject, "CompletedMission");

			Make.Obj("LifeCycle", guiCamera).AddComponent<LifeCycleManager>().pauseControl = pause;
			// Needs the character's Transforming component, which NewCharacter added.
			Godrays(guiCamera, character);

			tutorial.tutorialPlatform = tutorialPlatform;
			// The step triggers are laid out under the platform's root, which Platforms created.
			// The move and attack button transforms are handed on as the spots to highlight.
			TutorialSteps(tutorialPlatform, prefabs, move.transform, attack.transform);
		}

		static void Consumables(GameObject guiCamera)
		{
			GameObject go = Make.Obj("Consumables", guiCamera);
			HUDConsumableItensControl control = go.AddComponent<HUDConsumableItensControl>();
			// Positions for the sliding item panel, moved at a speed of 5; hidden at 1.2 and shown
			// at 0.3.
			control.hidePosition = 1.2f;
			control.showPosition = 0.3f;
			control.moveSpeed = 5;
			control.extraLifeTime = 5;
			HUDExtraLifeItem extraLife = ConsumableItem<HUDExtraLifeItem>(go, "ExtraLife");
			extraLife.newLife = 5;
			control.extraLife = extraLife;
			HUDStartingBoostItem[] boosts = new HUDStartingBoostItem[3];
			// Boost levels 1 to 3 go to indices 0 to 2 and are named Boost1, Boost2 and Boost3.
			for (int level = 1; level <= 3; level++)
			{
				boosts[level - 1] = ConsumableItem<HUDStartingBoostItem>(go, "Boost" + level);
				boosts[level - 1].startingBoostLevel = level;
			}
			control.startingBoost1 = boosts[0];
			control.startingBoost2 = boosts[1];
			control.startingBoost3 = boosts[2];
		}

		/// <summary>
		/// Each consumable gets its own object holding the item component, a count text that starts
		/// at "0", and a toggle button that calls ConsumeItem on the item.
		/// </summary>
		static T ConsumableItem<T>(GameObject parent, string name) where T : HUDConsumableItem
		{
			GameObject go = Make.Obj(name + "Item", parent);
			T item = go.AddComponent<T>();
			Make.Text(go, name + "Count", "0");
			UIStateToggleBtn button = Make.Button<UIStateToggleBtn>(go, name + "Button", item, "ConsumeItem");
			// Both states carry the same label, so toggling the button never changes its text.
			button.stateLabels = new string[] { name, name };
			button.spriteText = Make.Text(button.gameObject, "Label", name);
			return item;
		}

		static void RandomEquipInfo(GameObject guiCamera)
		{
			GameObject go = Make.Obj("RandomEquipInfo", guiCamera);
			RandomEquipInfo info = go.AddComponent<RandomEquipInfo>();
			info.background = Make.Sprite(go, "RandomEquipBackground");
			info.icon = Make.Sprite<SimpleSprite>(go, "RandomEquipIcon").gameObject;
			info.texts = Make.Obj("RandomEquipTexts", go);
			info.titleText = Make.Text(info.texts, "RandomEquipTitle", "", "").GetComponent<LanguageText>();
			info.descriptionText = Make.Text(info.texts, "RandomEquipDescription", "", "").GetComponent<LanguageText>();
			// The panel's parts are built active and then hidden with their children.
			info.background.SetActiveRecursively(false);
			info.icon.SetActiveRecursively(false);
			info.texts.SetActiveRecursively(false);
		}

		static void Godrays(GameObject guiCamera, Character character)
		{
			// Parented to the GUI camera and placed at (-200, 100) in its view.
			Godrays godrays = Make.Sprite<Godrays>(guiCamera, "Godrays", -200, 100);
			// Turned half round, so that their right, along which they move, runs leftwards on the
			// screen.
			godrays.transform.rotation = Quaternion.Euler(0, 180, 0);
			// The x value at which the rays end their move.
			godrays.finalPosition = 400;
			character.GetComponent<Transforming>().godRays = godrays;
		}

		/// <summary>
		/// The tutorial's steps on the first platform: jump, attack an enemy, then fly after the
		/// blessed stone.
		/// </summary>
		static void TutorialSteps(TutorialPlatform platform, Prefabs prefabs, Transform move, Transform attack)
		{
			// Every step is parented under this root, and the root is switched off at the end, so
			// nothing of the tutorial shows until the root is turned on.
			GameObject root = platform.root;
			// The steps lie along x in order: jump trigger at 20, free jumps at 24, attack trigger
			// at 32, free all at 44 and flaps at 48.
			JumpTutorialTrigger jump = Trigger<JumpTutorialTrigger>(root, "JumpStep", 20, "TutorialJump");
			jump.highlightPosition = move;
			// From x 24 the move button is no longer blocked; the attack stays blocked until
			// FreeAll.
			TutorialEventChanger jumps = Make.Add<TutorialEventChanger>(root, "FreeJumps", 24, 1);
			jumps.onMoveBlocked = false;
			Make.Box(jumps.gameObject, Vector3.zero, new Vector3(1, 6, 4), true);
			AttackTutorialTrigger attackStep = Trigger<AttackTutorialTrigger>(root, "AttackStep", 32, "TutorialAttack");
			attackStep.highlightPosition = attack;
			// Instantiated at a world position and then parented. Setting transform.parent keeps
			// the world position, so the enemy stays at x 25.
			GameObject enemy = (GameObject) Object.Instantiate(prefabs.enemy, new Vector3(25, 0, 0), Quaternion.identity);
			enemy.transform.parent = root.transform;
			GameObject free = Make.Obj("FreeAll", root, 44, 1);
			Make.Box(free, Vector3.zero, new Vector3(1, 6, 4), true);
			TutorialEventChanger changer = free.AddComponent<TutorialEventChanger>();
			changer.onMoveBlocked = false;
			changer.onAttackBlocked = false;
			FlapsTutorialTrigger flaps = Trigger<FlapsTutorialTrigger>(root, "FlapsStep", 48, "TutorialFlaps");
			flaps.highlightPosition = move;
			// The blessed stone at world (44, 1.5) lies at the same x as FreeAll, ahead of the
			// flaps trigger.
			GameObject stone = (GameObject) Object.Instantiate(prefabs.blessedStone, new Vector3(44, 1.5f, 0), Quaternion.identity);
			stone.transform.parent = root.transform;
			root.SetActiveRecursively(false);
		}

		/// <summary>
		/// A 1 by 6 by 4 trigger box placed at height 1 and x along the root. It shows the text
		/// under the given key and is marked to be destroyed.
		/// </summary>
		static T Trigger<T>(GameObject root, string name, float x, string key) where T : TutorialTrigger
		{
			GameObject go = Make.Obj(name, root, x, 1);
			Make.Box(go, Vector3.zero, new Vector3(1, 6, 4), true);
			T trigger = go.AddComponent<T>();
			trigger.textKey = key;
			trigger.destroy = true;
			return trigger;
		}

		// ---- The character ----

		static Character NewCharacter(Prefabs prefabs)
		{
			// The object is tagged "Player" so that other code can find it by tag.
			GameObject go = Make.Obj("Character", (Transform) null, 0, 0, 0);
			go.tag = "Player";
			Character character = go.AddComponent<Character>();
			CharacterController controller = go.AddComponent<CharacterController>();
			controller.radius = 0.5f;
			controller.height = 2;
			// With a height of 2 centred at y 1, the capsule spans y 0 to 2, so the object's
			// origin stands at its feet.
			controller.center = new Vector3(0, 1, 0);
			Running running = go.AddComponent<Running>();
			running.hardDifficultyAcceleration = 0.2f;
			Flying flying = go.AddComponent<Flying>();
			flying.gravityMultiplier = 0.5f;
			flying.impulsionMultiplier = 1;
			flying.speedAcceleration = 0.05f;
			flying.rotationSpeed = 2;
			Transforming transforming = go.AddComponent<Transforming>();
			// The local offsets used when changing into flying and back into running. The
			// character moves at a speed of 6 during the change.
			transforming.toFlyingLocalPosition = new Vector3(-6, -1, 20);
			transforming.toRunningLocalPosition = new Vector3(-8, -5, 20);
			transforming.initFlyingOffset = new Vector3(0, 2, 0);
			transforming.characterSpeed = 6;

			character.meshs = new Character.Meshs();
			character.meshs.running = Mesh(go, "RunningMesh");
			character.meshs.flying = Mesh(go, "FlyingMesh");
			// The running mesh is the one shown at start; the flying mesh is hidden until a change
			// of form.
			character.meshs.flying.SetActiveRecursively(false);
			// The spine point sits 1.2 up under the running mesh and is handed to Running.
			running.spine = Make.Obj("Spine", character.meshs.running, 0, 1.2f).transform;

			GameObject weapon = Make.Obj("Weapon", go);
			// A trigger box 3 deep ahead of the character (centre z 1.5), disabled until an attack
			// turns it on.
			Make.Box(weapon, new Vector3(0, 1, 1.5f), new Vector3(2, 2, 3), true).enabled = false;
			character.weapon = weapon.AddComponent<WeaponHit>();
			weapon.AddComponent<TimedColliderDestructor>().enabled = false;
			character.trail = Make.Add<TrailRenderer>(go, "Trail");
			character.trail.time = 0.3f;

			GameObject comet = Make.Obj("Comet", go);
			comet.AddComponent<Comet>().cometHead = Make.Sprite(comet, "CometHead").transform;
			// The comet is hidden until StartingBoost, which holds it, shows it.
			comet.SetActiveRecursively(false);
			StartingBoost boost = go.AddComponent<StartingBoost>();
			boost.comet = comet;

			GameObject leaves = Make.Obj("StepLeaves", go);
			// The leaf particles come from the shared leaf prefab, and the control holds the
			// particle object.
			leaves.AddComponent<StepLeavesControl>().stepLeaves = Particles(leaves, "Leaves", prefabs.leaf).gameObject;
			Make.Obj("UpChecker", go).AddComponent<UpChecker>();
			return character;
		}

		static GameObject Mesh(GameObject parent, string name)
		{
			GameObject mesh = Make.Obj(name, parent);
			mesh.AddComponent<Animation>();
			// The skin material goes on the Body child, which is where AvatarChanges finds the
			// running mesh's material through GetComponentInChildren.
			Make.Add<SkinnedMeshRenderer>(mesh, "Body").sharedMaterial = Make.Material("CharacterSkin");
			return mesh;
		}

		static void AvatarChanges(GameObject world, Character character)
		{
			AvatarChangesManager changes = Make.Add<AvatarChangesManager>(world, "AvatarChanges");
			GameObject go = changes.gameObject;

			GameObject revive = Make.Obj("ReviveEffect", go);
			changes.reviveEffect = revive.AddComponent<ReviveEffect>();
			// The revive effect starts time at 0.3 scale and raises it by 1. Like the other
			// effects, its object starts inactive.
			changes.reviveEffect.timeScaleInit = 0.3f;
			changes.reviveEffect.timeScaleIncrease = 1;
			revive.active = false;

			GameObject hit = Make.Obj("VisualHit", go);
			VisualHit visualHit = hit.AddComponent<VisualHit>();
			visualHit.color = Color.red;
			visualHit.time = 0.3f;
			visualHit.colorNameInShader = "_Color";
			changes.visualHit = hit;
			hit.active = false;

			GameObject essenceObject = Make.Obj("NaturesEssence", go);
			NaturesEssence essence = essenceObject.AddComponent<NaturesEssence>();
			essence.time = 5;
			essence.increasedSpeed = 6;
			essence.increaseTrailTime = 0.5f;
			essence.slowLerpSpeed = 2;
			essence.fastLerpSpeed = 8;
			// Taken from the running mesh's Body renderer. Both PingPongColor pulses below change
			// this shared material.
			Material skin = character.meshs.running.GetComponentInChildren<Renderer>().sharedMaterial;
			// One pulse per shader colour name, each between green and white, so both "_Color" and
			// "_TintColor" of the skin change.
			foreach (string colorName in new[] { "_Color", "_TintColor" })
			{
				PingPongColor pulse = essenceObject.AddComponent<PingPongColor>();
				pulse.firstColor = Color.green;
				pulse.secondColor = Color.white;
				pulse.colorNameInShader = colorName;
				pulse.changedMaterial = skin;
			}
			changes.naturesEssence = essence;
			essenceObject.active = false;

			changes.startingBoost = character.GetComponent<StartingBoost>();

			// The equipment lives on the character, not on the world object.
			GameObject equips = Make.Obj("Equips", character.gameObject);
			EquipInGame amulet = Make.Add<EquipInGame>(equips, "Amulet");
			amulet.group = ItemData.ItemGroup.Amulet;
			EquipInGame glove = Make.Add<EquipInGame>(equips, "Glove");
			glove.group = ItemData.ItemGroup.Glove;
			glove.IsAttackEquip = true;
			TribalMask mask = Make.Add<TribalMask>(equips, "Mask");
			mask.group = ItemData.ItemGroup.Mask;
			mask.glowMaterial = glow;
			mask.newGlowColor = Color.yellow;
			mask.newSize = new Vector3(2, 2, 2);
			// Six mask levels: level n has an interval of 400 - 50n and a time bonus of 0.5n, for
			// example level 3 gives 250 and 1.5, and level 5 gives 150 and 2.5.
			mask.levels = new TribalMask.LevelFeatures[6];
			for (int level = 0; level < 6; level++)
				mask.levels[level] = new TribalMask.LevelFeatures { interval = 400 - 50 * level, timeIncreased = 0.5f * level };
			changes.equips = new EquipInGame[] { amulet, glove, mask };
			// Switches every equipment child off, then turns only the Equips parent back on, so
			// each piece stays inactive until it is enabled on its own.
			equips.SetActiveRecursively(false);
			equips.active = true;
		}

		// ---- Platforms and what they carry ----

		class Prefabs
		{
			/// <summary>
			/// Prefab objects shared by the platform and trunk controllers, the tutorial, the
			/// cameras and the particles. The leaf prefab serves both as a particle and as a ray
			/// light.
			/// </summary>
			public GameObject energy, energyBonus, blessedStone, powerUp, randomEquip, enemy, treeClimber, trampoline, recordPlaque, leaf;

			/// <summary>
			/// Each prefab is built as a live object, set up, and then handed to Make.Prefab, whose
			/// result is stored.
			/// </summary>
			public Prefabs()
			{
				// Energy is worth 1 point and an energy bonus 5.
				energy = Pickup<Energy>("Energy", Environment.Stuff.Energy);
				energy.GetComponent<Energy>().score = 1;
				energyBonus = Pickup<EnergyBonus>("EnergyBonus", Environment.Stuff.EnergyBonus);
				energyBonus.GetComponent<EnergyBonus>().score = 5;
				blessedStone = Pickup<BlessedStone>("BlessedStone", Environment.Stuff.BlessedStone);
				powerUp = Pickup<PowerUp>("PowerUp", Environment.Stuff.PowerUp);
				randomEquip = Pickup<RandomEquip>("RandomEquip", Environment.Stuff.RandomEquip);
				// The random equipment pickup can draw any of the three groups the character's
				// equips cover.
				randomEquip.GetComponent<RandomEquip>().randomEquips = new ItemData.ItemGroup[] { ItemData.ItemGroup.Amulet, ItemData.ItemGroup.Glove, ItemData.ItemGroup.Mask };
				enemy = Enemy("Lumberjack", false);
				treeClimber = Enemy("TreeClimber", true);
				GameObject trampolineObject = Make.Sprite(null, "Trampoline");
				trampolineObject.AddComponent<Trampoline>();
				// The bounce box is 2 by 2 and half a unit tall; its centre at y 0.25 puts its
				// bottom on the sprite's origin.
				Make.Box(trampolineObject, new Vector3(0, 0.25f, 0), new Vector3(2, 0.5f, 2), true);
				trampoline = Make.Prefab(trampolineObject);
				GameObject plaque = Make.Sprite(null, "RecordPlaque");
				plaque.AddComponent<RecordPlaque>();
				plaque.AddComponent<SpriteText>().Text = "Best run";
				recordPlaque = Make.Prefab(plaque);
				leaf = Make.Prefab(Make.Sprite(null, "Leaf"));
			}

			/// <summary>
			/// Every pickup is a sprite with its Pickup component set to the given stuff type, a 1
			/// by 1 by 2 trigger box, and a glow child that uses the static glow material.
			/// </summary>
			static GameObject Pickup<T>(string name, Environment.Stuff type) where T : Pickup
			{
				GameObject go = Make.Sprite(null, name);
				go.AddComponent<T>().type = type;
				Make.Box(go, Vector3.zero, new Vector3(1, 1, 2), true);
				Make.Sprite(go, "Glow").renderer.sharedMaterial = glow;
				return Make.Prefab(go);
			}

			/// <summary>
			/// The same enemy build serves both the ground lumberjack and the tree climber; only
			/// the treeClimber flag differs.
			/// </summary>
			static GameObject Enemy(string name, bool treeClimber)
			{
				GameObject go = Make.Obj(name, (Transform) null);
				go.AddComponent<Animation>();
				go.AddComponent<Enemy>().treeClimber = treeClimber;
				Make.Box(go, new Vector3(0, 1, 0), new Vector3(1, 2, 2), true);
				Make.Add<SkinnedMeshRenderer>(go, "Body").sharedMaterial = Make.Material(name);
				GameObject hit = Make.Obj("Hit", go);
				// The hit box is slightly smaller than the body box (0.8 by 1.6 against 1 by 2)
				// and carries CharacterHit.
				Make.Box(hit, new Vector3(0, 1, 0), new Vector3(0.8f, 1.6f, 2), true);
				hit.AddComponent<CharacterHit>();
				return Make.Prefab(go);
			}
		}

		/// <summary>
		/// Assembles the platform controller: its prefabs, one platform per size list, a default
		/// platform, the initial platform in the scene, and one selector per level.
		/// </summary>
		static PlatformController Platforms(Prefabs prefabs)
		{
			GameObject go = Make.Obj("Platforms", (Transform) null);
			PlatformController controller = go.AddComponent<PlatformController>();
			controller.blessedStone = prefabs.blessedStone;
			controller.energy = prefabs.energy;
			controller.energyBonus = prefabs.energyBonus;
			controller.powerUp = prefabs.powerUp;
			controller.randomEquip = prefabs.randomEquip;
			controller.enemy = prefabs.enemy;
			controller.trampoline = prefabs.trampoline;
			controller.recordPlaque = prefabs.recordPlaque;
			// A spawn trigger 100000 wide and 20 tall, centred at y 5.
			controller.spawnArea = Make.Box(Make.Obj("SpawnArea", go, 0, 5), Vector3.zero, new Vector3(100000, 20, 10), true);

			// Widths from largest to smallest: 40, 30, 20, 12 and 8. The default platform is 30
			// wide.
			controller.largest = new List<Platform> { PlatformPrefab("Largest", 40) };
			controller.large = new List<Platform> { PlatformPrefab("Large", 30) };
			controller.medium = new List<Platform> { PlatformPrefab("Medium", 20) };
			controller.small = new List<Platform> { PlatformPrefab("Small", 12) };
			controller.smallest = new List<Platform> { PlatformPrefab("Smallest", 8) };
			controller.defaultPlatform = PlatformPrefab("Default", 30);

			// The initial platform is not made into a prefab; it stays in the scene at x -10 and
			// covers x -10 to 50.
			GameObject initial = PlatformObject("InitialPlatform", 60);
			initial.transform.position = new Vector3(-10, 0, 0);
			// The start spot at (12, 1) always fills, because its probability is 1. It places the
			// random equipment at x 40 and five energies from x 20 to 26.
			Spot(initial, "Start", 1, 12, 1,
				Config("Start", 10, 10, 10, 10, Draw(Environment.Stuff.RandomEquip, new Vector2(40, 0.5f)), Draw(Environment.Stuff.Energy, Row(20, 0.5f, 5))));
			// The one Platform component is shared by InitialPlatform, TutorialPlatform and the
			// controller.
			Platform initialPlatform = Ends(initial.AddComponent<Platform>());
			initial.AddComponent<InitialPlatform>().platform = initialPlatform;
			TutorialPlatform tutorial = initial.AddComponent<TutorialPlatform>();
			tutorial.platform = initialPlatform;
			tutorial.root = Make.Obj("TutorialRoot", initial);
			// The tutorial component starts disabled; its root of steps is filled later by
			// TutorialSteps.
			tutorial.enabled = false;
			controller.initialPlatform = initialPlatform;

			// Each level's size weights shift towards smaller platforms: EASY favours large,
			// EXTREME favours small.
			controller.selectors = new List<PlatformSelector>
			{
				Selector<EasyLevelPlatformSelector>(go, global::Level.EASY, 3, 4, 3, 1, 0),
				Selector<MediumLevelPlatformSelector>(go, global::Level.MEDIUM, 1, 3, 4, 2, 1),
				Selector<HardLevelPlatformSelector>(go, global::Level.HARD, 0, 2, 3, 3, 2),
				Selector<ExtremeLevelPlatformSelector>(go, global::Level.EXTREME, 0, 1, 2, 4, 3),
			};
			return controller;
		}

		/// <summary>
		/// Every selector shares the same position weights. Each row weights its own direction 1
		/// and the other two 2.
		/// </summary>
		static PlatformSelector Selector<T>(GameObject parent, string level, int largest, int large, int medium, int small, int smallest) where T : PlatformSelector
		{
			T selector = Make.Add<T>(parent, level + "Selector");
			selector.level = level;
			// The "any" range runs from 0 to 1.
			selector.any = new Range { min = 0, max = 1 };
			selector.weights = new PlatformSelector.Weights
			{
				size = new PlatformSelector.SizeWeight { largest = largest, large = large, medium = medium, small = small, smallest = smallest },
				up = new PlatformSelector.PositionWeight { up = 1, down = 2, far = 2 },
				down = new PlatformSelector.PositionWeight { up = 2, down = 1, far = 2 },
				far = new PlatformSelector.PositionWeight { up = 2, down = 2, far = 1 },
			};
			return selector;
		}

		/// <summary>
		/// A flat platform of the given width: its ground, its begin and end, and what it may carry.
		/// </summary>
		static Platform PlatformPrefab(string name, float width)
		{
			// Spots sit at fractions of the width. For width 20, crystals are at x 4, enemies at
			// 12, the high power-up at (10, 4) and the random equipment at 16.
			GameObject go = PlatformObject(name, width);
			// Four possible fills, weighted per level in the order easy, medium, hard, extreme. A
			// line of energy grows rarer at harder levels while the blessed stone grows more
			// common.
			Spot(go, "Crystals", 0.9f, width * 0.2f, 1.5f,
				Config("Line", 10, 8, 6, 5, Draw(Environment.Stuff.Energy, Row(0, 0, 5))),
				Config("Bonus", 2, 2, 2, 2, Draw(Environment.Stuff.EnergyBonus, new Vector2(0, 1))),
				Config("PowerUp", 1, 1, 1, 1, Draw(Environment.Stuff.PowerUp, new Vector2(0, 1))),
				Config("BlessedStone", 1, 1, 2, 2, Draw(Environment.Stuff.BlessedStone, new Vector2(0, 1))));
			// An enemy fill grows more likely from easy (5) to extreme (10), and a free fill less
			// likely (from 5 down to 1).
			Spot(go, "Enemies", 0.5f, width * 0.6f, 0,
				Config("Enemy", 5, 6, 8, 10, Draw(Environment.Stuff.Enemy, new Vector2(0, 0)), Draw(Environment.Stuff.Energy, Row(-1, 3, 3))),
				Config("Free", 5, 4, 2, 1, Draw(Environment.Stuff.Energy, Row(-1, 1.5f, 3))));
			Spot(go, "Hard", 0.5f, width * 0.5f, 4,
				Config("High", 1, 1, 1, 1, Draw(Environment.Stuff.PowerUp, new Vector2(0, 0))));
			Spot(go, "RandomEquip", 0.05f, width * 0.8f, 1.5f,
				Config("RandomEquip", 1, 1, 1, 1, Draw(Environment.Stuff.RandomEquip, new Vector2(0, 0))));
			// Ends needs the Begin and End children that PlatformObject created.
			Platform platform = Ends(go.AddComponent<Platform>());
			Make.Prefab(go);
			return platform;
		}

		static T Ends<T>(T piece) where T : Environment
		{
			// Works only if children named "Begin" and "End" exist; otherwise Find returns null
			// and these fields stay null.
			piece.begin = piece.transform.Find("Begin");
			piece.end = piece.transform.Find("End");
			return piece;
		}

		static GameObject PlatformObject(string name, float width)
		{
			GameObject go = Make.Sprite(null, name);
			// A solid box (not a trigger) from x 0 to width, one unit thick, with its top at y 0.
			Make.Box(go, new Vector3(width / 2, -0.5f, 0), new Vector3(width, 1, 4), false);
			Make.Obj("Begin", go, 0, 0);
			Make.Obj("End", go, width, 0);
			return go;
		}

		/// <summary>
		/// Count points 1.5 apart going right from x at height y; Row(20, 0.5f, 5) gives x 20,
		/// 21.5, 23, 24.5 and 26.
		/// </summary>
		static Vector2[] Row(float x, float y, int count)
		{
			Vector2[] row = new Vector2[count];
			for (int i = 0; i < count; i++)
				row[i] = new Vector2(x + 1.5f * i, y);
			return row;
		}

		/// <summary>
		/// Carries data from Draw to Spot: a stuff type and the marker positions for it.
		/// </summary>
		class DrawData
		{
			public Environment.Stuff type;
			public Vector2[] positions;
		}

		/// <summary>
		/// Carries data from Config to Spot: a title, four weights in level order, and the draws.
		/// </summary>
		class ConfigData
		{
			public string title;
			public int[] weights;
			public DrawData[] draws;
		}

		static DrawData Draw(Environment.Stuff type, params Vector2[] positions)
		{
			return new DrawData { type = type, positions = positions };
		}

		static ConfigData Config(string title, int easy, int medium, int hard, int extreme, params DrawData[] draws)
		{
			// The weights keep the order easy, medium, hard, extreme, which Spot reads by index
			// against its own level list. Exactly four are needed.
			return new ConfigData { title = title, weights = new[] { easy, medium, hard, extreme }, draws = draws };
		}

		/// <summary>
		/// A spot at (x, y) on the piece, with its configs and their draws; each draw's children
		/// mark where its stuff goes.
		/// </summary>
		static void Spot(GameObject piece, string title, float probability, float x, float y, params ConfigData[] configs)
		{
			// The title is also the object's name, which Trunk later finds by name.
			Spot spot = Make.Add<Spot>(piece, title, x, y);
			spot.title = title;
			spot.probability = probability;
			foreach (ConfigData data in configs)
			{
				Config config = Make.Add<Config>(spot.gameObject, data.title);
				config.title = data.title;
				config.weights = new List<Config.Weight>();
				// Pairs each weight with its mode, index by index; a ConfigData with fewer than
				// four weights would fail here.
				string[] levels = { global::Level.EASY, global::Level.MEDIUM, global::Level.HARD, global::Level.EXTREME };
				for (int i = 0; i < levels.Length; i++)
					config.weights.Add(new Config.Weight { level = levels[i], weight = data.weights[i] });
				foreach (DrawData drawData in data.draws)
				{
					// Each draw's child is named after its stuff type. One "Marker" child is
					// placed at each of its positions.
					Draw draw = Make.Add<Draw>(config.gameObject, drawData.type.ToString());
					draw.type = drawData.type;
					foreach (Vector2 position in drawData.positions)
						Make.Obj("Marker", draw.gameObject, position.x, position.y);
				}
			}
		}

		// ---- Flight ----

		static TrunkController Trunks(Prefabs prefabs)
		{
			GameObject go = Make.Obj("Trunks", (Transform) null);
			TrunkController controller = go.AddComponent<TrunkController>();
			// The distance to start is set to 20.
			controller.distanceToStart = 20;
			controller.energy = prefabs.energy;
			controller.energyBonus = prefabs.energyBonus;
			controller.enemy = prefabs.treeClimber;
			controller.recordPlaque = prefabs.recordPlaque;
			// A trigger area 30 wide, 10 tall and 10 deep, at height 20.
			controller.spawnArea = Make.Box(Make.Obj("FlightArea", go, 0, 20), Vector3.zero, new Vector3(30, 10, 10), true);
			controller.initialTrunk = Trunk("InitialTrunk");
			controller.allTrunks = new List<Trunk> { Trunk("Trunk1"), Trunk("Trunk2") };
			// The trunk controller starts disabled, while the platform controller runs from the
			// start.
			controller.enabled = false;
			return controller;
		}

		/// <summary>
		/// A trunk with one spot per quarter turn; the markers of each are placed so that, turned,
		/// they lie on the character's plane (z 0; the trunks stand at z 5).
		/// </summary>
		static Trunk Trunk(string name)
		{
			// A trunk's Begin is at its base and its End 6 units up, so pieces run vertically.
			GameObject go = Make.Sprite(null, name);
			Make.Obj("Begin", go, 0, 0);
			Make.Obj("End", go, 0, 6);
			// One spot per quarter turn, each named after its angle and filled with a probability
			// of 0.8.
			foreach (int angle in new[] { 0, 90, 180, 270 })
			{
				// The negative of the angle, used to turn the marker offsets back.
				Quaternion back = Quaternion.Euler(0, -angle, 0);
				Spot(go, angle.ToString(), 0.8f, 0, 0,
					Config("Crystals", 5, 5, 5, 5, Draw(Environment.Stuff.Energy, Row(-3, 3, 4))),
					Config("Climber", 2, 3, 4, 5, Draw(Environment.Stuff.Enemy, new Vector2(0, 2)), Draw(Environment.Stuff.EnergyBonus, new Vector2(3, 5))));
				// Found by the angle's text, which Spot used as the object's name.
				Transform spot = go.transform.Find(angle.ToString());
				// Only Marker objects are moved. Each is shifted 5 back in z and then turned by
				// the negative angle. At angle 0 a marker at (-3, 3, 0) becomes (-3, 3, -5), which
				// for a trunk at z 5 lies at z 0.
				foreach (Transform marker in spot.GetComponentsInChildren<Transform>())
					if (marker.name == "Marker")
						marker.localPosition = back * (marker.localPosition - new Vector3(0, 0, 5));
			}
			Trunk trunk = Ends(go.AddComponent<Trunk>());
			Make.Prefab(go);
			return trunk;
		}

		// ---- Cameras and scenery ----

		static GameObject Backgrounds(string name)
		{
			// Backgrounds sit at z 50, behind the gameplay plane.
			GameObject go = Make.Obj(name, (Transform) null, 0, 0, 50);
			// The front layer moves at 0.01, twice as fast as the back layer at 0.005.
			Make.Sprite<Background>(go, "Front").firstPlaneMovementSpeed = 0.01f;
			Make.Sprite<Background>(go, "Back").firstPlaneMovementSpeed = 0.005f;
			return go;
		}

		static void Cameras(Character character, GameObject flyingBackground, Prefabs prefabs)
		{
			// One perspective camera carries the running, flying and transforming behaviours
			// together.
			GameObject camera = Menus.MainCamera(10);
			camera.camera.orthographic = false;
			camera.AddComponent<CameraRunning>();
			CameraFlying flying = camera.AddComponent<CameraFlying>();
			flying.distance = 20;
			flying.backgroundAcceleration = 0.001f;
			flying.frontBackground = flyingBackground.transform.Find("Front").GetComponent<Background>();
			flying.backBackground = flyingBackground.transform.Find("Back").GetComponent<Background>();
			CameraTransforming transforming = camera.AddComponent<CameraTransforming>();
			transforming.backTransforming = Make.Sprite(camera, "TransformBackground");
			transforming.maskTransforming = Make.Sprite(camera, "TransformMask");
			// The mask's tint starts with alpha 0, so it is fully transparent until the change of
			// form fades it in.
			transforming.maskTransforming.renderer.sharedMaterial.SetColor("_TintColor", new Color(1, 1, 1, 0));
			// A child camera used for the change of form. It starts inactive, like the backdrop
			// and the mask.
			transforming.cameraTransforming = Make.Camera("TransformCamera", 0, 0, 0);
			transforming.cameraTransforming.transform.parent = camera.transform;
			// Moves diagonally up when changing into flying and diagonally down when changing into
			// running.
			transforming.toFlyingDirection = new Vector3(1, 1, 0);
			transforming.toRunningDirection = new Vector3(1, -1, 0);
			transforming.cameraSpeed = 10;
			transforming.timeToFixOnScreen = 0.3f;
			transforming.maskAlphaSpeed = 6;
			transforming.finalTime = 0.3f;
			transforming.backTransforming.active = false;
			transforming.maskTransforming.active = false;
			transforming.cameraTransforming.gameObject.active = false;
			transforming.particles = Particles(camera, "TransformParticles", prefabs.leaf);

			// The warmup camera sits at z -100, and for 2 seconds it renders both enemy prefabs
			// and the two textures.
			Camera warmupCamera = Make.Camera("WarmupCamera", 0, 0, -100);
			WarmupTextures warmup = warmupCamera.gameObject.AddComponent<WarmupTextures>();
			warmup.lumberjack = prefabs.enemy;
			warmup.treeClimber = prefabs.treeClimber;
			warmup.textures = new Texture[] { Make.Texture("Leaves"), Make.Texture("Bark") };
			warmup.warmupTime = 2;
		}

		/// <summary>
		/// The shared particle setup used for step leaves, transform particles and forest ambience.
		/// Each emits 1 to 3 of the prefab, at most 8 in all, living 0.5 to 1 second.
		/// </summary>
		static ForestParticles Particles(GameObject parent, string name, GameObject prefab)
		{
			ForestParticles particles = Make.Add<ForestParticles>(parent, name);
			particles.prefParticle = prefab;
			particles.minEmitParticles = 1;
			particles.maxEmitParticles = 3;
			particles.totalParticles = 8;
			particles.minLifetime = 0.5f;
			particles.maxLifetime = 1;
			particles.timeToEmit = 0.3f;
			// Particles come out at the emitter's own position.
			particles.positionsToEmit = new Transform[] { particles.transform };
			// The random velocity is between -1 and 1 in x and between 0 and 1 in y, so the
			// particles never fall at launch.
			particles.minRndVelocity = new Vector3(-1, 0, 0);
			particles.maxRndVelocity = new Vector3(1, 1, 0);
			return particles;
		}

		static void Ambience(Prefabs prefabs)
		{
			// Placed at (0, 10, 5), above and behind the gameplay plane.
			GameObject go = Make.Obj("Ambience", (Transform) null, 0, 10, 5);
			Particles(go, "ForestParticles", prefabs.leaf);
			RayLightControl rays = go.AddComponent<RayLightControl>();
			rays.maxRayLight = 2;
			rays.chancesToView = 30;
			rays.timeInstantiateRayLight = 3;
			// The ray light reuses the leaf prefab.
			rays.prefRayLight = prefabs.leaf;
			go.AddComponent<Rotate>();
		}
	}
}
