// The game's scene, as the Unity editor would hold it: every object the scripts reach, with the fields they read.
// Built under an inactive root; the start activates it.
using System;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

static class Scene
{
	/// <summary>
	/// Set by build before anything is made, so every object made without a parent ends up under
	/// the inactive Scene object.
	/// </summary>
	private static Transform root;

	/// <summary>
	/// Sets the parent before the position, so the coordinates are world ones. Transform.parent
	/// keeps the local offset, so the opposite order would shift the object by its parent's
	/// position. Example: Level2_2 at (210, 0, 35) under Level2 at (200, 0, 30) gets the local
	/// offset (10, 0, 5).
	/// </summary>
	private static GameObject make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent ?? root;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	private static T add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return make(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// Sets the tag on the object itself, so a later call on the same object replaces it. It
	/// returns the collider so that callers can set its radius or reach its object.
	/// </summary>
	private static Collider collider(GameObject go, string tag = "Untagged", bool trigger = false)
	{
		go.tag = tag;
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = trigger;
		return c;
	}

	// A child label for each of the panel's UILabel fields, named after the field.
	private static void labels(MonoBehaviour panel)
	{
		// Picks public fields of exactly the type UILabel and fills each with a new child object
		// that bears the field's name.
		foreach (FieldInfo f in panel.GetType().GetFields().Where(f => f.FieldType == typeof(UILabel)))
			f.SetValue(panel, add<UILabel>(f.Name, panel.transform));
	}

	/// <summary>
	/// Adds the UIWidget before the BtnMenu, so show lists the button.
	/// </summary>
	private static BtnMenu menuButton(string name, BtnMenu.Type type, Transform parent)
	{
		GameObject go = make(name, parent);
		go.AddComponent<UIWidget>();
		BtnMenu b = go.AddComponent<BtnMenu>();
		b.type = type;
		return b;
	}

	/// <summary>
	/// Numbering starts at 1: named("Level", 3, …) creates Level1, Level2 and Level3 with i from 1
	/// to 3, all at once through ToArray.
	/// </summary>
	private static T[] named<T>(string prefix, int count, Func<string, int, T> create)
	{
		return Enumerable.Range(1, count).Select(i => create(prefix + i, i)).ToArray();
	}

	public static GameObject build()
	{
		var scene = new GameObject("Scene");
		// Deactivated before any child exists, so nothing below it is active in the hierarchy
		// until Program activates the returned object.
		scene.SetActive(false);
		root = scene.transform;

		add<GameMainManager>("GameMainManager");
		add<GameStateManager>("GameStateManager");
		add<DatabaseManager>("DatabaseManager");
		add<GameDataManager>("GameDataManager");
		add<ControllerSettings>("ControllerSettings");
		add<TakeScreenShot>("TakeScreenShot");
		add<Rotate>("Windmill", null, 50, 0, 40);

		// The levels, awake with their objects in place before the LevelManager hides them.
		Level[] levels = named("Level", 3, (name, i) => {
			// Level i stands at x = 100·i, so Level1 is at (100, 0, 30) with its children at x 100
			// and 110, z 35.
			Level level = add<Level>(name, null, 100 * i, 0, 30);
			make(name + "_1", level.transform, 100 * i, 0, 35);
			make(name + "_2", level.transform, 100 * i + 10, 0, 35);
			return level;
		});

		// The managers, one child each.
		Managers managers = add<Managers>("Managers");
		Transform m = managers.transform;
		managers.timeManager = add<TimeManager>("TimeManager", m);
		managers.difficultyManager = add<DifficultyManager>("DifficultyManager", m);
		managers.stageManager = add<StageManager>("StageManager", m);
		managers.levelManager = add<LevelManager>("LevelManager", m);
		managers.levelManager.levels = levels;
		managers.cargoManager = add<CargoManager>("CargoManager", m);
		managers.gpsManager = add<GpsManager>("GpsManager", m);
		managers.gpsManager.arrow = make("Arrow", managers.gpsManager.transform);
		managers.busStopManager = add<BusStopManager>("BusStopManager", m);
		// Deactivated before its stops are made, so the stops and their spawn points start
		// inactive in the hierarchy.
		managers.busStopManager.gameObject.SetActive(false);
		managers.busStopManager.busStops = named("BusStop", 3, (name, i) => {
			// The sides alternate: i = 1 and 3 give z = -20, i = 2 gives z = 20, and each spawn
			// point lies 3 further out, at ±23.
			BusStop stop = add<BusStop>(name, managers.busStopManager.transform, 100 * i, 0, i % 2 == 0 ? 20 : -20);
			stop.spawnPoint = make("SpawnPoint", stop.transform, 100 * i, 0, i % 2 == 0 ? 23 : -23).transform;
			return stop.gameObject;
		});
		managers.arableFieldManager = add<ArableFieldManager>("ArableFieldManager", m);
		managers.gameEndManager = add<GameEndManager>("GameEndManager", m);
		managers.gameStartManager = add<GameStartManager>("GameStartManager", m);
		managers.roadManager = add<RoadManager>("RoadManager", m);
		managers.roadManager.distanceCreate = 150;
		managers.roadManager.distanceDestroy = 50;
		managers.dropItemManager = add<DropItemManager>("DropItemManager", m, 50, 0, 0);
		// The pivots sit at z = 5·i - 10, that is -5, 0 and 5. Index 2 is Pivot3, the one at z = 5
		// that is then deactivated.
		managers.dropItemManager.pivots = named("Pivot", 3, (name, i) => make(name, managers.dropItemManager.transform, 50, 10, 5 * i - 10));
		managers.dropItemManager.pivots[2].SetActive(false);
		managers.followManager = add<FollowManager>("FollowManager", m, -120, 0, 0);
		managers.carControlInput = add<CarControlInput>("CarControlInput", m);

		// The player's tractor, heading +x along the road.
		GameObject player = make("Player", null);
		// With yaw 90, the stub's forward is (sin 90, 0, cos 90) = (1, 0, 0) and right is (0, 0,
		// -1). The wheels at x 1.5 are therefore ahead, and WheelFL at z = +1 is on the left.
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		player.AddComponent<Rigidbody>();
		collider(player);
		CarControl car = player.AddComponent<CarControl>();
		car.WheelFL = add<CarWheel>("WheelFL", player.transform, 1.5f, 0, 1);
		car.WheelFR = add<CarWheel>("WheelFR", player.transform, 1.5f, 0, -1);
		car.WheelFL.gameObject.AddComponent<WheelCollider>();
		car.WheelFR.gameObject.AddComponent<WheelCollider>();
		PlayerManager playerManager = player.AddComponent<PlayerManager>();
		playerManager.carControl = car;
		playerManager.carTelemetry = player.AddComponent<CarTelemetry>();
		playerManager.carSound = player.AddComponent<CarSound>();
		managers.playerManager = playerManager;
		managers.collisionDetector = player.AddComponent<CollisionDetector>();
		managers.crashDetector = player.AddComponent<CrashDetector>();
		managers.fallDetector = player.AddComponent<FallDetector>();
		managers.cargoDetector = player.AddComponent<CargoDetector>();
		// 1 << 8 = 256 is the bit for layer 8, the layer the cargo objects are given below.
		managers.cargoDetector.detectionLayer = 1 << 8;
		GameObject nearMissZone = make("NearMissZone", player.transform);
		// The zone is a child at the player's origin; its trigger collider has a radius of 5.
		collider(nearMissZone, trigger: true).radius = 5;
		managers.nearMissManager = nearMissZone.AddComponent<NearMissManager>();
		managers.nearMissManager.player = player;
		managers.roadManager.player = player;
		managers.dropItemManager.player = player;
		managers.followManager.player = player;

		// At (-10, 5, 0) the camera starts behind the player, which heads +x, and above it.
		Camera camera = add<Camera>("Camera", null, -10, 5, 0);
		camera.gameObject.AddComponent<CamSmoothFollow>().target = player.transform;
		managers.camera = camera;
		// A second camera, given only to the steering wheel below.
		Camera uiCamera = add<Camera>("UICamera");

		// The fields with their weeds, the passenger, the cargo and what can be crashed into.
		managers.arableFieldManager.fields = named("Field", 3, (name, i) => {
			// Fields stand at x = 150·i, with z = 60 for odd i and -60 for even i. Each one also
			// carries its own Level.
			ArableFiled field = add<ArableFiled>(name, null, 150 * i, 0, i % 2 == 0 ? -60 : 60);
			field.level = field.gameObject.AddComponent<Level>();
			for (int w = 1; w <= 3; w++)
				collider(make("Weed" + i + "_" + w, field.transform, 150 * i + 5 * w, 0, field.transform.position.z), "CollidableObject", true);
			return field;
		});
		GameObject passanger = make("Passanger", null);
		collider(passanger, "CollidableObject", true);
		// Starts inactive, with the same tag as the weeds.
		passanger.SetActive(false);
		managers.busStopManager.passanger = passanger;
		managers.cargoManager.cargoObjects = named("Cargo", 2, (name, i) => {
			// Cargo1 is at z = 1 and Cargo2 at z = -1, one unit up. Both are root objects, placed
			// where the player starts rather than parented to it.
			GameObject cargo = make(name, null, 0, 1, i == 1 ? 1 : -1);
			cargo.layer = 8;
			collider(cargo);
			return cargo;
		});
		// Both obstacles are Crashable; the one on the road axis is tagged CrashableObject, and
		// the one 6 to the side is tagged NearMissObject.
		collider(make("Obstacle", null, 30, 0, 0), "CrashableObject").gameObject.AddComponent<Crashable>();
		collider(make("Car", null, 30, 0, 6), "NearMissObject").gameObject.AddComponent<Crashable>();

		// The pools and their prefabs.
		add<SpawnPool>("RoadPool").poolName = "RoadPool";
		add<SpawnPool>("DropItemPool").poolName = "DropItemPool";
		Road road = add<Road>("RoadPrefab");
		road.endPoint = make("EndPoint", road.transform, 100, 0, 0).transform;
		road.creationPoint = make("CreationPoint", road.transform, 100, 0, 0).transform;
		// The prefab stays inactive. Object.Instantiate copies activeSelf, so a copy made from it
		// also starts inactive.
		road.gameObject.SetActive(false);
		managers.roadManager.roadPrefab = road.gameObject;
		// DropItem1 to DropItem10, each inactive with a Rigidbody, a collider and Crashable.
		managers.dropItemManager.dropItemList = named("DropItem", 10, (name, i) => {
			GameObject item = make(name, null);
			item.AddComponent<Rigidbody>();
			collider(item);
			item.AddComponent<Crashable>();
			item.SetActive(false);
			return item;
		});

		// The pop-ups.
		ScreenPopUpManager popUps = add<ScreenPopUpManager>("ScreenPopUpManager");
		popUps.bgColliderContainer = make("PopUpBackground", popUps.transform);
		collider(popUps.bgColliderContainer);
		// Enum names give the objects the names PopUp_SHOP, PopUp_SETTINGS and PopUp_CREDITS, kept
		// in this order.
		popUps.screenPopUpList = new[] { ScreenPopUpManager.ScreenPopUps.SHOP, ScreenPopUpManager.ScreenPopUps.SETTINGS, ScreenPopUpManager.ScreenPopUps.CREDITS }
			.Select(type => {
				ScreenPopUp popUp = add<ScreenPopUp>("PopUp_" + type, popUps.transform);
				popUp.gameObject.AddComponent<UIWidget>();
				popUp.type = type;
				return popUp;
			}).ToArray();

		// The menus.
		UIManager ui = add<UIManager>("UIRoot");
		UIWidget gamePlay = add<UIWidget>("UI_GamePlay", ui.transform);
		ui.uiGamePlay = gamePlay.gameObject.AddComponent<UI_GamePlay>();
		labels(ui.uiGamePlay);
		// Each button also gets a UISprite, so show prints its alpha.
		managers.buttonsVehicle = new[] { BtnVehicle.Type.GAS, BtnVehicle.Type.REVERSE, BtnVehicle.Type.BREAK }.Select(type => {
			BtnVehicle button = add<BtnVehicle>(type == BtnVehicle.Type.GAS ? "BtnGas" : type == BtnVehicle.Type.REVERSE ? "BtnReverse" : "BtnBreak", gamePlay.transform);
			button.gameObject.AddComponent<UISprite>();
			button.type = type;
			return button;
		}).ToArray();
		// The stub's UIWidget.worldCenter is the transform position, so the wheel's centre is
		// (100, 100).
		UIWidget wheel = add<UIWidget>("SteeringWheel", gamePlay.transform, 100, 100, 0);
		managers.carSteeringWheel = wheel.gameObject.AddComponent<CarSteeringWheel>();
		managers.carSteeringWheel.camera = uiCamera;
		menuButton("BtnPause", BtnMenu.Type.PAUSE, gamePlay.transform);

		ui.uiManinMenu = add<UI_MainMenu>("UI_MainMenu", ui.transform);
		UI_MainMenu menu = ui.uiManinMenu;
		menu.UI_Home = add<UIWidget>("UI_Home", menu.transform);
		labels(menu.UI_Home.gameObject.AddComponent<UI_Home>());
		menuButton("BtnStart", BtnMenu.Type.START, menu.UI_Home.transform);
		menuButton("BtnStartFree", BtnMenu.Type.START_FREE, menu.UI_Home.transform);
		menuButton("BtnStartLevel", BtnMenu.Type.START_LEVEL, menu.UI_Home.transform);
		menuButton("BtnRate", BtnMenu.Type.RATE, menu.UI_Home.transform);
		add<UIWidget>("BtnTryNewGame", menu.UI_Home.transform).gameObject.AddComponent<BtnTryNewGame>();
		add<UIWidget>("BtnBuyCrashAllowance", menu.UI_Home.transform).gameObject.AddComponent<BtnBuyCrashAllowance>();

		menu.UI_Levels = add<UIWidget>("UI_Levels", menu.transform);
		// levelNumber equals the 1-based index. The array is discarded, so these buttons are
		// reached only by name.
		named("BtnLevel", 3, (name, i) => {
			BtnLevel button = add<BtnLevel>(name, menu.UI_Levels.transform);
			button.levelNumber = i;
			button.gameObject.AddComponent<UIButton>();
			button.gameObject.AddComponent<UISprite>();
			return button;
		});
		// Four objects are named BtnHome; find takes the first active one in object order.
		menuButton("BtnHome", BtnMenu.Type.HOME, menu.UI_Levels.transform);

		menu.UI_Pause = add<UIWidget>("UI_Pause", menu.transform);
		labels(menu.UI_Pause.gameObject.AddComponent<UI_Pause>());
		menuButton("BtnResume", BtnMenu.Type.RESUME, menu.UI_Pause.transform);
		menuButton("BtnHome", BtnMenu.Type.HOME, menu.UI_Pause.transform);

		menu.UI_GameOver = add<UIWidget>("UI_GameOver", menu.transform);
		labels(menu.UI_GameOver.gameObject.AddComponent<UI_GameOver>());
		menuButton("BtnReplay", BtnMenu.Type.REPLAY, menu.UI_GameOver.transform);
		menuButton("BtnHome", BtnMenu.Type.HOME, menu.UI_GameOver.transform);

		menu.UI_GameWin = add<UIWidget>("UI_GameWin", menu.transform);
		labels(menu.UI_GameWin.gameObject.AddComponent<UI_GameWin>());
		menuButton("BtnNext", BtnMenu.Type.NEXT, menu.UI_GameWin.transform);
		menuButton("BtnHome", BtnMenu.Type.HOME, menu.UI_GameWin.transform);

		return scene;
	}
}
