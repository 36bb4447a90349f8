/*
 * Builds the example's object tree in code: three control sets, the manager with its stage, UI and
 * screens, and prefab objects for tiles, players, shots, explosions and health bars, with private
 * serialized fields filled by reflection. Prefabs hang under their own inactive root, so they
 * never wake, and only copies made from them can run. The constructor ends by activating the scene
 * root, which is when Awake and OnEnable first reach the game's behaviours, and the buttons map
 * lets the host call the title's actions by lower-case name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds, with the game's own classes, what the Unity scene, its prefabs and
/// assets would hold. Built under an inactive root, so every field is set before any Awake.
/// </summary>
public class Scene {

	/// <summary>
	/// Seconds per frame, so 50 frames make one second; Run turns seconds into a whole number of
	/// these.
	/// </summary>
	public const float FRAME = 0.02f;

	public GameManager manager;
	public GameStage stage;
	public GameUI ui;
	public ScreenManager screens;
	public TitleScreen title;
	public BaseScreen winScreen, loseScreen;
	public PlayerControls wasd, zqsd, arrows;
	public Dictionary<string, Action> buttons;

	Transform _prefabs;
	Material _none = new Material { name = "None" }, _red = new Material { name = "Red" }, _blue = new Material { name = "Blue" };

	public Scene () {
		_prefabs = new GameObject("Prefabs").transform;
		_prefabs.gameObject.SetActive(false);
		var root = new GameObject("Scene");
		root.SetActive(false);
		wasd = Controls("WASD", KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Space);
		zqsd = Controls("ZQSD", KeyCode.Z, KeyCode.S, KeyCode.Q, KeyCode.D, KeyCode.Space);
		arrows = Controls("Arrows", KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Return);

		manager = Make("GameManager", root.transform).AddComponent<GameManager>();
		stage = Make("GameStage", manager.transform).AddComponent<GameStage>();
		Set(stage, "_tilePrefab", TilePrefab());
		ui = BuildUI(root.transform);
		screens = BuildScreens(root.transform);
		manager.ui = ui;
		manager.screenManager = screens;
		manager.gameStage = stage;
		Set(manager, "leftPlayerControls", wasd);
		Set(manager, "rightPlayerControls", arrows);
		Set(manager, "playerSpawns", new[] { PlayerPrefab("Player") });
		Set(manager, "blueExplosion", Make("BlueExplosion", _prefabs).AddComponent<ParticleRemoval>().gameObject);
		Set(manager, "redExplosion", Make("RedExplosion", _prefabs).AddComponent<ParticleRemoval>().gameObject);
		var enemy = PlayerPrefab("Enemy");
		var body = enemy.gameObject.AddComponent<SkinnedMeshRenderer>();
		Set(enemy.gameObject.AddComponent<BlendKeyAnimator>(), "_skinnedMeshRenderer", body);
		Set(manager, "easyWaves", Waves(enemy, AiType.AiBasic));
		Set(manager, "mediumWaves", Waves(enemy, AiType.Lizer));
		Set(manager, "hardWaves", Waves(enemy, AiType.MrTroy));
		Set(manager, "playerWave", new[] { Wave() });
		// Activation refreshes the tree depth first: GameManager, then GameStage, then GameUI with
		// its children, then ScreenManager and its panels, and each behaviour gets Awake and then
		// OnEnable before the next one is reached.
		root.SetActive(true);
	}

	/// <summary>
	/// Runs frames for the given seconds.
	/// </summary>
	public static void Run(float seconds) {
		// The bound is Math.Round of seconds over FRAME, with halves rounded to the even number: 1
		// second gives 50 frames, while 0.01 gives 0.5 and so no frame at all.
		for (int i = 0; i < Math.Round(seconds / FRAME); i++) {
			Engine.RunFrame(FRAME);
		}
	}

	static T Named<T>(string name) where T : ScriptableObject {
		var asset = ScriptableObject.CreateInstance<T>();
		asset.name = name;
		return asset;
	}

	/// <summary>
	/// Sets a [SerializeField] field as the inspector would.
	/// </summary>
	static void Set(object target, string field, object value) {
		// A misspelt field name makes GetField return null, so SetValue throws a
		// NullReferenceException; a value of the wrong type throws an ArgumentException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static GameObject Make(string name, Transform parent, bool ui = false) {
		// UI objects need a RectTransform, because Graphic.rectTransform casts the transform to
		// one and the health line in Show reads it.
		var gameObject = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		gameObject.transform.SetParent(parent);
		return gameObject;
	}

	static PlayerControls Controls(string name, KeyCode up, KeyCode down, KeyCode left, KeyCode right, KeyCode attack) {
		var controls = Named<PlayerControls>(name);
		controls.up = up;
		controls.down = down;
		controls.left = left;
		controls.right = right;
		controls.attack1 = attack;
		return controls;
	}

	GameTile TilePrefab() {
		var tile = Make("Tile", _prefabs);
		var renderer = tile.AddComponent<MeshRenderer>();
		// Show reads only slot 0 for the tile's letter; the Base material in slot 1 is not read
		// there.
		renderer.materials = new[] { _none, new Material { name = "Base" } };
		var gameTile = tile.AddComponent<GameTile>();
		Set(gameTile, "_mesRenderer", renderer);
		Set(gameTile, "_materialList", new[] { _none, _red, _blue });
		return gameTile;
	}

	/// <summary>
	/// Colliders reach 2 units to each side and 6 up and down: a shot, 5 up and 5 ahead of its
	/// shooter, hits only players of its own row, 10 units apart.
	/// </summary>
	Player PlayerPrefab(string name) {
		var gameObject = Make(name, _prefabs);
		var health = gameObject.AddComponent<Health>();
		var renderer = gameObject.AddComponent<MeshRenderer>();
		renderer.material = _none;
		gameObject.AddComponent<Collider>().size = new Vector3(4, 12, 4);
		var player = gameObject.AddComponent<Player>();
		// Each call builds a fresh shot prefab, so the player and enemy prefabs do not share one.
		player.shot = ShotPrefab();
		Set(player, "_health", health);
		Set(player, "_meshRenderer", renderer);
		Set(player, "_characterMaterials", new[] { _none, _red, _blue });
		return player;
	}

	GameObject ShotPrefab() {
		var gameObject = Make("Shot", _prefabs);
		gameObject.tag = "Hazard";
		var shot = gameObject.AddComponent<Shot>();
		shot.damage = 25;
		Set(shot, "_rechargeSpeed", 0.5f);
		Set(shot, "_travelSpeed", 80f);
		gameObject.AddComponent<ShotRotates>();
		gameObject.AddComponent<Collider>().size = new Vector3(2, 2, 2);
		return gameObject;
	}

	/// <summary>
	/// Every difficulty has two waves: one enemy at row 0, column 6, then two at (1, 5) and (4, 7),
	/// all copies of one prefab, and the levels differ only in AiType.
	/// </summary>
	EnemyWaves[] Waves(Player enemy, AiType ai) {
		return new[] {
			Wave(new Enemy { enemy = enemy, startingRow = 0, startingCol = 6, ai = ai }),
			Wave(new Enemy { enemy = enemy, startingRow = 1, startingCol = 5, ai = ai },
				new Enemy { enemy = enemy, startingRow = 4, startingCol = 7, ai = ai }),
		};
	}

	static EnemyWaves Wave(params Enemy[] enemies) {
		var wave = Named<EnemyWaves>("Wave");
		wave.enemy = new List<Enemy>(enemies);
		return wave;
	}

	GameUI BuildUI(Transform root) {
		// Time is the first child, so it is the Text that Show and the tests find first; the
		// profile and its bar form a prefab under the inactive root, so bars reach the screen only
		// through copies.
		var gameObject = Make("GameUI", root, true);
		var gameUI = gameObject.AddComponent<GameUI>();
		Set(gameUI, "_displayTime", Make("Time", gameObject.transform, true).AddComponent<Text>());
		Set(gameUI, "characterProfileContainer", Make("Profiles", gameObject.transform, true).transform);
		var profile = Make("Profile", _prefabs, true).AddComponent<CharacterProfile>();
		var bar = Make("Bar", profile.transform, true);
		var healthBar = bar.AddComponent<HealthBar>();
		Set(healthBar, "image", bar.AddComponent<Image>());
		Set(profile, "_healthBar", healthBar);
		Set(gameUI, "profilePrefab", profile);
		return gameUI;
	}

	ScreenManager BuildScreens(Transform root) {
		var screenManager = Make("ScreenManager", root, true).AddComponent<ScreenManager>();
		// title must be set before the Button calls, because each button is parented under
		// title.transform.
		title = Make("TitlePanel", screenManager.transform, true).AddComponent<TitleScreen>();
		title.easyButton = Button("Easy");
		title.mediumButton = Button("Medium");
		title.hardButton = Button("Hard");
		title.vsHumanButton = Button("VsHuman");
		title.wasdButton = Button("WASD");
		title.zqsdButton = Button("ZQSD");
		// Only wasd and zqsd are offered to the title; arrows go only to the right side, through
		// the manager.
		title.controlList = new List<PlayerControls> { wasd, zqsd };
		winScreen = Make("WinScreen", screenManager.transform, true).AddComponent<WinScreen>();
		loseScreen = Make("LoseScreen", screenManager.transform, true).AddComponent<LoseScreen>();
		Set(screenManager, "screenList", new[] { title, winScreen, loseScreen });
		// The keys are lower case because Program lowercases typed commands before the lookup; the
		// two control entries are lambdas because SetControls takes an argument.
		buttons = new Dictionary<string, Action> {
			["easy"] = title.EasyOpponent,
			["medium"] = title.MediumOpponent,
			["hard"] = title.HardOpponent,
			["vshuman"] = title.VsHuman,
			["wasd"] = () => title.SetControls(wasd),
			["zqsd"] = () => title.SetControls(zqsd),
			["go"] = title.GoButton,
		};
		return screenManager;
	}

	Button Button(string name) {
		var gameObject = Make(name, title.transform, true);
		var button = gameObject.AddComponent<Button>();
		button.image = gameObject.AddComponent<Image>();
		return button;
	}
}
