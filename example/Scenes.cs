// The host's scenes: each builder only creates GameObjects, adds the game's components and sets
// their public fields, as a saved Unity scene would; every behaviour comes from the game's scripts.
// Art is a blank placeholder (a Renderer with a Material, no mesh).
using System.Reflection;
using LTVisual;
using PathologicalGames;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// One array is given both to the garage's inApp and to the store's itemsTobuy, so both see the
	/// same five entries in the same order; the store makes one button, btnBuy1 to btnBuy5, per
	/// entry.
	/// </summary>
	public static readonly string[] ProductIds = {
		"com.game.coins40000", "com.game.coins80000", "com.game.coins300000", "com.game.coins900000", "com.game.cashdoubler"
	};

	/// <summary>
	/// Fourteen colours become the colorRef of every car body. Engine's Instantiate clones only
	/// arrays of Objects, so every car and every copy of one refers to this same array.
	/// </summary>
	static readonly Vector3[] colours = {
		new Vector3(255, 255, 255), new Vector3(20, 20, 20), new Vector3(200, 20, 20), new Vector3(20, 60, 200),
		new Vector3(20, 160, 40), new Vector3(240, 210, 20), new Vector3(250, 130, 10), new Vector3(120, 30, 160),
		new Vector3(180, 180, 190), new Vector3(240, 110, 170), new Vector3(30, 200, 220), new Vector3(110, 70, 30),
		new Vector3(10, 20, 90), new Vector3(150, 240, 40)
	};

	/// <summary>
	/// Must run before Engine.LoadScene is asked for any of these names.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Boot", Boot);
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("Game", Game);
	}

	// ---- building blocks ----

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Every button gets a UIButton and an NGUIButton whose onClick calls the named method on
	/// target. Host.Tap and Host.Show both expect the two components to be present.
	/// </summary>
	static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, bool active = true)
	{
		GameObject g = Make(name, parent, active);
		g.AddComponent<UIButton>();
		g.AddComponent<NGUIButton>().onClick.Add(new EventDelegate(target, method));
		return g;
	}

	static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel label = Add<UILabel>(name, parent, active);
		label.text = text;
		return label;
	}

	static void Placeholder(GameObject g)
	{
		g.AddComponent<Renderer>().material = new Material();
	}

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	// Sets a field by name, as the scene file does for the script that declares it.
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
	}

	// ---- prefabs ----

	static Player CarBody(string name, int index)
	{
		var car = new GameObject(name);
		Player player = car.AddComponent<Player>();
		player.playerType = (PlayerType)index;
		player.minSpeed = 0;
		player.accelerationSpeed = 0.5f;
		player.gearRatio = new[] { 0, 40, 80, 120, 160, 200 };
		player.colorRef = colours;
		player.customMaterial = new Material();
		Placeholder(car);
		player.carRenderer = car.GetComponent<Renderer>();
		GameObject collider = Make("PlayerCollider", car);
		collider.tag = "PlayerCollider";
		// Layer 8 is the only layer the cars' sensor rays test (raycastLayers = 1 << 8 = 256 in
		// Car), so one car's ray can hit another car's body box.
		collider.layer = 8;
		// A box of 2 × 1.5 × 4.4 centred on the car, so it runs from z −2.2 to +2.2.
		Box(collider, new Vector3(2f, 1.5f, 4.4f), true);
		collider.AddComponent<PlayerCollider>().player = player;
		return player;
	}

	static Transform Car(int index)
	{
		Player player = CarBody("Car" + index, index);
		GameObject car = player.gameObject;
		CharacterDataCar data = car.AddComponent<CharacterDataCar>();
		data.characterID = "car" + index;
		data.name = "Car " + (index + 1);
		// Worked for index 3: price 6000, speed 49, handling 44, and limits 74 and 69. Car0 costs
		// 0; Car11 costs 22000, with speed 73 and a limit of 98.
		data.price = 2000 * index;
		data.speedPercent = 40 + 3 * index;
		data.handlingPercent = 35 + 3 * index;
		data.limitSpeedPercent = data.speedPercent + 25;
		data.limitHandlingPercent = data.handlingPercent + 25;
		car.AddComponent<CharacterSoundCar>().hasSFX = true;
		car.AddComponent<AudioSource>();
		car.AddComponent<LeanTweenVisual>();
		car.AddComponent<PlayerAnimatorLT>();
		CarBehavior behavior = car.AddComponent<CarBehavior>();
		behavior.tireFrontLeft = Make("TireFrontLeft", car).transform;
		behavior.tireFrontRight = Make("TireFrontRight", car).transform;
		behavior.tireBackLeft = Make("TireBackLeft", car).transform;
		behavior.tireBackRight = Make("TireBackRight", car).transform;
		behavior.sensorTransform = Make("Sensor", car).transform;
		// At z 2.6 the sensor sits 0.4 ahead of the car's own box, which ends at 2.2, so a ray
		// cast from here does not start inside that box; Engine.Raycast also skips boxes entered
		// at distance 0 or less.
		behavior.sensorTransform.localPosition = new Vector3(0, 0.5f, 2.6f);
		behavior.raycastLayers = 1 << 8;
		// As an asset the car is never woken by LoadScene. Its scripts run only in the copies that
		// Instantiate makes, because those copies do not inherit the asset flag.
		return Engine.MakeAsset(car.transform);
	}

	static Transform[] Cars()
	{
		var cars = new Transform[12];
		for (int i = 0; i < cars.Length; i++) cars[i] = Car(i);
		return cars;
	}

	static Transform TrafficCar()
	{
		// A body of index 0 without CharacterDataCar or CarBehavior, so it has no shop data and no
		// sensor.
		Player player = CarBody("TrafficCar", 0);
		player.gameObject.AddComponent<CharacterSound>();
		player.gameObject.AddComponent<PlayerAnimator>();
		return Engine.MakeAsset(player.transform);
	}

	static Transform Gallon()
	{
		var gallon = new GameObject("Gallon");
		Player player = gallon.AddComponent<Player>();
		gallon.AddComponent<CharacterSound>();
		Placeholder(gallon);
		// This box is not put on layer 8, so the cars' sensor rays (mask 1 << 8) never hit a
		// gallon.
		GameObject collider = Make("PowerupCollider", gallon);
		collider.tag = "PowerupCollider";
		Box(collider, new Vector3(2f, 1.5f, 2f), true);
		collider.AddComponent<PowerupCollider>().player = player;
		return Engine.MakeAsset(gallon.transform);
	}

	static Transform Ground()
	{
		var ground = new GameObject("Ground") { tag = "sensorGround" };
		Placeholder(ground);
		// The tile's far end: the sensor behind the player crosses it once the tile is left behind.
		Box(ground, new Vector3(30f, 1f, 1f), false).center = new Vector3(0, 0, 78f);
		return Engine.MakeAsset(ground.transform);
	}

	// ---- Boot ----

	static void Boot()
	{
		// Boot has no UI, only four manager objects, each its own root.
		Add<Boot>("Boot");
		Add<CashManager>("CashManager");
		Add<InAppPurchase>("InAppPurchase");
		Add<EveryPlayManager>("EveryPlayManager");
	}

	// ---- Menu ----

	static void Menu()
	{
		GameObject ui = Make("UI");
		// All seven panels start inactive, so LoadScene wakes nothing on them. The order of the
		// names is the order PanelManager receives at the end, and StageSelectPanel (index 4) gets
		// no buttons.
		var panels = new GameObject[7];
		string[] names = { "MainMenuPanel", "GaragePanel", "OptionsPanel", "BuyPanel", "StageSelectPanel", "GameModePanel", "FreeCashPanel" };
		for (int i = 0; i < panels.Length; i++) panels[i] = Make(names[i], ui, false);

		MenuManager menu = Add<MenuManager>("MenuManager", ui);
		menu.logo = Make("Logo", panels[0]);
		menu.logo.AddComponent<LeanTweenVisual>();
		Button("btnPlay", panels[0], menu, "PressPlay");
		Button("btnSettings", panels[0], menu, "PressSettings");
		Button("btnFacebook", panels[0], menu, "PressFB");
		Button("btnTwitter", panels[0], menu, "PressTwitter");
		Button("btnMoreGames", panels[0], menu, "PressMoreGames");
		menu.btnEveryplay = Button("btnEveryplay", panels[0], menu, "PressEveryplay");
		Button("btnLeaderboards", panels[0], menu, "PressLeaderboards");

		CharacterSelect select = Add<CharacterSelect>("CharacterSelect", ui);
		// Menu's car prefabs are roots, and LoadScene destroys every root that is not kept, asset
		// or not. That is why Game calls Cars again for its own set.
		select.characters = Cars();
		select.initialPosition = Make("CarStand").transform;

		CharacterMenuManager garage = Add<CharacterMenuManager>("CharacterMenuManager", ui);
		garage.inApp = ProductIds;
		garage.upgradeSpeedPrice = 500;
		garage.upgradeHandlingPrice = 500;
		GameObject g = panels[1];
		Button("btnPrevious", g, garage, "PressPreviousCharacter");
		Button("btnNext", g, garage, "PressNextCharacter");
		garage.btnUnlock = Button("btnUnlock", g, garage, "PressUnlockCharacter");
		// A child of btnUnlock, so it is hidden whenever that button is.
		garage.labelCharacterPrice = Label("labelCharacterPrice", garage.btnUnlock);
		garage.btnPlay = Button("btnChoose", g, garage, "PressChooseCharacter");
		Button("btnPreviousColor", g, garage, "PressPreviousColor");
		Button("btnNextColor", g, garage, "PressNextColor");
		garage.btnUnlockColor = Button("btnUnlockColor", g, garage, "PressUnlockColor");
		garage.sprColorBox = Add<UISprite>("sprColorBox", g);
		garage.sliderSpeed = Add<UISlider>("sliderSpeed", g);
		garage.sliderHandling = Add<UISlider>("sliderHandling", g);
		Button("btnUpgradeSpeed", g, garage, "PressUpgradeSpeed");
		Button("btnUpgradeHandling", g, garage, "PressUpgradeHandling");
		garage.labelPlayerCash = Label("labelPlayerCash", g);
		Button("btnBuyCoins", g, garage, "PressBuyCoins");
		Button("btnFreeCoins", g, garage, "PressFreeCoins");
		garage.btnCashDoubler = Button("btnCashDoubler", g, garage, "PressBuyCoins");
		Button("btnBack", g, garage, "PressBackCharacterMenu");

		// Added to the panel itself rather than under UI, so its Awake and OnEnable wait until
		// OptionsPanel is first activated; StoreManager on BuyPanel works the same way.
		OptionsMenuManager options = panels[2].AddComponent<OptionsMenuManager>();
		options.musicToggle = Button("btnMusic", panels[2], options, "PressMusicSwitch").AddComponent<UIToggle>();
		options.soundToggle = Button("btnSound", panels[2], options, "PressSoundSwitch").AddComponent<UIToggle>();
		options.btnTouch = Button("btnTouch", panels[2], options, "PressSteeringTouch", false);
		options.btnSwipe = Button("btnSwipe", panels[2], options, "PressSteeringSwipe", false);
		options.btnTilt = Button("btnTilt", panels[2], options, "PressSteeringTilt", false);
		Button("btnClose", panels[2], options, "PressClose");

		StoreManager store = panels[3].AddComponent<StoreManager>();
		store.itemsTobuy = ProductIds;
		store.shopManager = garage.gameObject;
		for (int i = 1; i <= 5; i++) Button("btnBuy" + i, panels[3], store, "PressBuyItem" + i);
		Button("btnRestore", panels[3], store, "PressRestore");
		// btnBack is made in four panels; Host.Tap presses the active one, and the last made where
		// several are active.
		Button("btnBack", panels[3], store, "PressBack");

		GameModeManager modes = Add<GameModeManager>("GameModeManager", ui);
		Button("btnTraffic", panels[5], modes, "SelectGameModeTraffic");
		Button("btnDragRace", panels[5], modes, "SelectGameModeDragRace");
		Button("btnZigZag", panels[5], modes, "SelectGameModeZigZag");
		Button("btnFuel", panels[5], modes, "SelectGameModeFuel");
		Button("btnBack", panels[5], modes, "PressBack");

		FreecashManager freecash = Add<FreecashManager>("FreecashManager", ui);
		freecash.sectionLikeFB = Make("sectionLikeFB", panels[6]);
		Button("btnLikeFB", freecash.sectionLikeFB, freecash, "PressLikeFB");
		freecash.sectionFollowTwitter = Make("sectionFollowTwitter", panels[6]);
		Button("btnFollowTwitter", freecash.sectionFollowTwitter, freecash, "PressFollowTwitter");
		freecash.sectionWatchVideo = Make("sectionWatchVideo", panels[6]);
		Button("btnWatchVideo", freecash.sectionWatchVideo, freecash, "PressWatchVideo");
		Button("btnBack", panels[6], freecash, "PressBack");

		// Made last, so in LoadScene's creation-order wake-up its Awake and OnEnable run after
		// those of every other Menu script.
		Add<PanelManager>("PanelManager", ui).panels = panels;
	}

	// ---- Game ----

	static void Game()
	{
		FollowCamera camera = Add<FollowCamera>("Camera");
		// One set of twelve prefabs goes both to GameManager.players and to the drag race's
		// obstaclePrefab.
		Transform[] cars = Cars();
		Add<SpawnPool>("AssetsPool").poolName = "AssetsPool";
		WorldGenerator world = Add<WorldGenerator>("WorldGenerator");
		world.CenterAnchor = Make("World").transform;
		// A single ground tile type, matching maxgroundtypes = 1 below.
		world.groundPrefab = new[] { Ground() };
		InputManager input = Add<InputManager>("InputManager");
		TimerEvent timer = Add<TimerEvent>("TimerDecreaseSpeed");
		timer.interval = 1f;
		GameOverManager gameOver = Add<GameOverManager>("GameOverManager");
		WinManager win = Add<WinManager>("WinManager");
		PauseManager pause = Add<PauseManager>("PauseManager");

		Landscape landscape = Add<Landscape>("Landscape");
		landscape.target = camera.transform;
		DeleteSensor sensor = Add<DeleteSensor>("DeleteSensor", landscape.gameObject);
		// The sensor's 40 × 10 × 1 trigger box sits 20 units behind Landscape along z and spans x
		// −20 to 20, which covers a ground tile's 30-unit-wide end box.
		sensor.transform.localPosition = new Vector3(0, 0, -20f);
		sensor.deleteGround = true;
		Box(sensor.gameObject, new Vector3(40f, 10f, 1f), true);

		GameManager manager = Add<GameManager>("GameManager");
		manager.gameCamera = camera;
		manager.players = cars;
		manager.maxgroundtypes = 1;
		manager.timerDecreaseSpeed = timer;
		GameObject hud = Make("HUD");
		Button("btnLeft", hud, input, "PressLeft");
		Button("btnRight", hud, input, "PressRight");
		Button("btnPause", hud, manager, "PressPause");
		manager.panelPause = Make("PausePanel", hud, false);
		Button("btnContinue", manager.panelPause, pause, "PressContinue");
		Button("btnMenu", manager.panelPause, pause, "PressMenu");
		manager.panelRate = Make("RatePanel", hud, false);
		Button("btnRate", manager.panelRate, manager, "PressRateToUnlock");
		Button("btnCancel", manager.panelRate, manager, "PressCancelToUnlock");

		Transform traffic = TrafficCar();
		// The traffic car prefab is shared by Traffic, Zig-zag and Fuel.
		GameModeTraffic trafficMode = Mode<GameModeTraffic>("Traffic", GameModeType.Traffic, gameOver, win);
		// Traffic, in Lanes' argument order: gaps of 30 to 50, obstacles placed 80 ahead, opponent
		// speed 15 and player speed 25.
		Lanes(trafficMode, new[] { traffic }, 30, 50, 80, 15, 25);
		GameModeDragRace drag = Mode<GameModeDragRace>("Drag race", GameModeType.DragRace, gameOver, win);
		drag.obstaclePrefab = cars;
		drag.raceDistance = 400;
		// The finish line is an asset like the cars; its placeholder renderer is added after
		// MakeAsset, which only sets a flag on the object.
		drag.endpoint = Engine.MakeAsset(Make("FinishLine").transform);
		Placeholder(drag.endpoint.gameObject);
		GameModeZigZag zigzag = Mode<GameModeZigZag>("Zig-zag", GameModeType.ZigZag, gameOver, win);
		Lanes(zigzag, new[] { traffic }, 20, 35, 70, 10, 30);
		GameModeFuel fuel = Mode<GameModeFuel>("Fuel", GameModeType.FuelPower, gameOver, win);
		Lanes(fuel, new[] { traffic, Gallon() }, 30, 45, 80, 15, 25);
		fuel.randomObstacles = 2;
		fuel.gallonTime = 5;
		fuel.audioPowerup = "powerup";
		fuel.distanceLevel = new float[] { 300, 600, 900 };
		fuel.obstacleDistanceLevel = new float[] { 45, 55, 65, 75 };
		manager.gameModeObj = new[] { trafficMode.gameObject, drag.gameObject, zigzag.gameObject, fuel.gameObject };

		// The HUD speed and distance that GUIManager keeps up in Traffic are that mode's labels.
		GUIManager gui = Add<GUIManager>("GUIManager");
		// These labels are children of the Traffic mode object, which starts inactive, so they are
		// listed only once that mode is active.
		gui.labelSpeed = trafficMode.labelSpeed;
		gui.labelDistance = trafficMode.labelDistance;
	}

	/// <summary>
	/// Fields set through Set are looked up on the mode's runtime class, so every concrete mode
	/// must expose them as public fields; obstaclePrefab is set directly through GameMode.
	/// </summary>
	static void Lanes(GameMode mode, Transform[] obstacles, float gapMin, float gapMax, float ahead, float opponentSpeed, float playerSpeed)
	{
		mode.obstaclePrefab = obstacles;
		Set(mode, "obstacleDistanceMin", gapMin);
		Set(mode, "obstacleDistanceMax", gapMax);
		Set(mode, "instantiateObstacleDistance", ahead);
		Set(mode, "opponentSpeed", opponentSpeed);
		Set(mode, "playerSpeed", playerSpeed);
		Set(mode, "audioHandling", "handling");
		Set(mode, "audioCrash", "crash");
	}

	// A mode object (inactive until GameManager picks it) with its tutorial, labels and result panels.
	static T Mode<T>(string title, GameModeType type, GameOverManager gameOver, WinManager win) where T : GameMode
	{
		// Made as an inactive root, so LoadScene skips its scripts; they wake when the object is
		// first activated.
		GameObject g = Make(title, null, false);
		T mode = g.AddComponent<T>();
		mode.title = title;
		mode.gameMode = type;
		mode.tutorialPanel = Make("TutorialPanel", g, false);
		Set(mode, "btnTutorialLeft", Button("btnTutorialLeft", mode.tutorialPanel, mode, "PressTutorialMoveLeft"));
		Set(mode, "btnTutorialRight", Button("btnTutorialRight", mode.tutorialPanel, mode, "PressTutorialMoveRight"));
		Set(mode, "btnTutorialStartRace", Button("btnTutorialStart", mode.tutorialPanel, mode, "PressTutorialStartGame", false));
		// Passes .gameObject because the field takes a GameObject, not a UILabel, and SetValue
		// rejects a value of the wrong type.
		Set(mode, "labelTutorial1", Label("labelTutorial1", mode.tutorialPanel, "Tap left and right", false).gameObject);
		Set(mode, "labelTutorial2", Label("labelTutorial2", mode.tutorialPanel, "Ready to race", false).gameObject);
		Set(mode, "labelSpeed", Label("labelSpeed", g));
		Set(mode, "labelDistance", Label("labelDistance", g));

		mode.gameOverPanel = Make("GameOverPanel", g, false);
		mode.labelGameOverScore = Label("labelGameOverScore", mode.gameOverPanel);
		mode.labelGameOverCoins = Label("labelGameOverCoins", mode.gameOverPanel, "0");
		mode.gameoverBtnEveryplay = ResultButtons(mode.gameOverPanel, gameOver, "btnPlayAgain", "PressPlayAgain");

		mode.winPanel = Make("WinPanel", g, false);
		mode.labelWinScore = Label("labelWinScore", mode.winPanel);
		mode.labelWinCoins = Label("labelWinCoins", mode.winPanel, "0");
		mode.winBtnEveryplay = ResultButtons(mode.winPanel, win, "btnNext", "PressNext");
		return mode;
	}

	// A result panel's buttons, handled by its manager; returns the share-video button.
	static GameObject ResultButtons(GameObject panel, MonoBehaviour manager, string again, string againMethod)
	{
		// Every result button calls the given manager (GameOverManager or WinManager), not the
		// mode.
		Button(again, panel, manager, againMethod);
		Button("btnMenu", panel, manager, "PressMenu");
		Button("btnShare", panel, manager, "PressShare");
		return Button("btnShareVideo", panel, manager, "PressShareVideo");
	}
}
