/*
 * Builds in code each scene the host can load: Game wires the truck game, with its controller, UI
 * canvas, cities, trigger zones, trucks, map, road loop, traffic and a pedestrian. Cloud wires the
 * cloud data screen for one book. Both builders run inside Engine.Load while the engine is not
 * running, so no Awake or OnEnable fires until every field is set; Load then wakes each active
 * component. Objects come from Make, which seats a child at its parent's origin. Prefabs are first
 * built as scene objects and then taken out of the scene with Engine.Prefab.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the Unity editor: builds the scenes and prefabs that it would hold, with the
/// scripts' fields wired, and loads them into the engine stand-in. Missing art is blank.
/// </summary>
public static class Scenes
{
	public const int GameScene = 1;

	static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		// The constructor adds the components in the order given.
		var o = new GameObject(name, types);
		if (parent != null) o.transform.SetParent(parent.transform);
		// SetParent keeps the world pose, so without this reset a child of a parent at (80, 0, 0)
		// would keep local position (-80, 0, 0) and stay at the world origin.
		o.transform.localPosition = Vector3.zero;
		return o;
	}

	static T Add<T>(string name, GameObject parent, params Type[] more) where T : Component =>
		Make(name, parent, more.Prepend(typeof(T)).ToArray()).GetComponent<T>();

	static GameObject Hidden(GameObject o)
	{
		// Hidden objects are skipped when Load wakes the scene; SetActive(true) wakes them later.
		o.SetActive(false);
		return o;
	}

	static GameObject Trigger(string tag, Vector3 position, float radius)
	{
		// A trigger has no Rigidbody, so it only fires when a body comes within the sum of the
		// radii. A truck of radius 2 enters a city of radius 10 at 12 m.
		Collider c = Add<Collider>(tag, null);
		c.gameObject.tag = tag;
		c.isTrigger = true;
		c.radius = radius;
		c.transform.position = position;
		return c.gameObject;
	}

	// [SerializeField] private fields, which the editor sets.
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>Twelve cities around the map, trucks at the centre, a waypoint loop at radius 50.</summary>
	public static void Game() => Engine.Load(() =>
	{
		// The controller is made first; the pip rows, panels, shop, trucks and map below are wired
		// into it.
		var gc = Add<GControler>("GameControler", null);
		var canvas = Make("Canvas", null, typeof(RectTransform));
		// Every UI object is a child of the canvas and has a RectTransform.
		GameObject Ui(string name, params Type[] types) => Make(name, canvas, types.Prepend(typeof(RectTransform)).ToArray());
		Text Label(string name) => Ui(name, typeof(Text)).GetComponent<Text>();
		// Each bar carries a flashBar; the parent defaults to the canvas.
		Image Bar(string name, GameObject parent = null) =>
			Make(name, parent ?? canvas, typeof(RectTransform), typeof(Image), typeof(flashBar)).GetComponent<Image>();

		var cities = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			// City i sits at angle i × 30° and distance 80 + 20i: City1 (i = 0) at (80, 0, 0), and
			// City4 (i = 3) at about (0, 0, 140).
			double angle = i * Math.PI / 6;
			float r = 80 + 20 * i;
			GameObject city = cities[i] = Trigger("missionTaker", new Vector3(r * (float)Math.Cos(angle), 0, r * (float)Math.Sin(angle)), 10);
			city.name = "City" + (i + 1);
			// Ids are 1-based, so City k is misCube[k - 1] of each truck.
			city.AddComponent<CityInfo>().cityId = i + 1;
			// The cargos face the centre of the map.
			city.AddComponent<missionGiverCargo>().cargos = Enumerable.Range(0, 3).Select(c =>
			{
				var cargo = Make("Cargo" + c, city, typeof(CargoCheck), typeof(CityInfo));
				cargo.GetComponent<CityInfo>().cityId = i + 1;
				// Each cargo sits at its city's origin, and LookRotation of the negated position
				// turns it toward the map centre.
				cargo.transform.rotation = Quaternion.LookRotation(-city.transform.position);
				return cargo;
			}).ToArray();
		}
		// Garage, fuel and repair zones lie close to the centre, where the truck dummies stand.
		Trigger("garage", new Vector3(-10, 0, 38), 6);
		Trigger("fuel", new Vector3(-28, 0, 28), 6);
		Trigger("repair", new Vector3(28, 0, -28), 6);
		Trigger("Water", new Vector3(-60, 0, -60), 8);

		var cam = Make("Main Camera", null, typeof(Camera), typeof(RCCCarCamera), typeof(camChanger));
		cam.tag = "MainCamera";
		var follow = cam.GetComponent<RCCCarCamera>();
		follow.height = 11;
		follow.heightOffset = 6;
		follow.distance = 12;

		// The same two sprites serve all four pip rows.
		Sprite on = new Sprite { name = "pipOn" }, off = new Sprite { name = "pipOff" };
		fuckOff Pips(string name)
		{
			var pips = Ui(name, typeof(fuckOff)).GetComponent<fuckOff>();
			// Each row has eight pips.
			pips.upgradeI = Enumerable.Range(0, 8).Select(p => Make("pip" + p, pips.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>()).ToArray();
			pips.gradeOn = on;
			pips.gradeOff = off;
			return pips;
		}
		gc.hp = Pips("hpPips");
		gc.fu = Pips("fuelPips");
		gc.sp = Pips("speedPips");
		gc.ac = Pips("accelPips");
		gc.steer = new Texture2D { name = "steeringWheel" };
		// Panels start hidden; their names are the ones Program.Print looks for.
		gc.tutor = Hidden(Ui("tutor"));
		gc.winPanel = Hidden(Ui("winPanel"));
		gc.loading = Hidden(Ui("loading", typeof(loadingTimer)));
		gc.mf = Hidden(Ui("missFailed", typeof(missFailed))).GetComponent<missFailed>();
		gc.failText = Label("failText");
		// failText starts hidden, like the panels.
		gc.failText.gameObject.SetActive(false);
		// One TextManager and one ImageContainer are shared by reference by all three trucks, so
		// whichever truck is active writes to the same labels and bars.
		var texts = new TruckManager.TextManager
		{
			missionText = Label("missionText"), moneyForMissionText = Label("moneyForMissionText"),
			xpForMissionText = Label("xpForMissionText"), levelText = Label("levelText"), moneyCurrentText = Label("moneyText")
		};
		var images = new TruckManager.ImageContainer
		{
			healthBar = Bar("healthBar"), fuelBar = Bar("fuelBar"), xpBar = Bar("xpBar"),
			cargoHealthBar = Bar("cargoHealthBar", Hidden(Ui("cargoPanel"))),
			btnMiss = Ui("btnMiss", typeof(Button)).GetComponent<Button>(),
			btnShop = Ui("btnShop", typeof(Button)).GetComponent<Button>(),
			btnShop2 = Ui("btnShop2", typeof(Button)).GetComponent<Button>()
		};
		// The chained assignment gives the health and fuel bars the same red flash colour.
		images.healthBar.GetComponent<flashBar>().colorFlash = images.fuelBar.GetComponent<flashBar>().colorFlash = new Color(1, 0, 0, 1);
		GameObject stopSignal = Hidden(Bar("stopSignal").gameObject);
		// The fine meter is a child of stopSignal, so it is active only while stopSignal is.
		Image fine = Make("fineFulles", stopSignal, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		GameObject refuel = Hidden(Ui("btnRefuels", typeof(Button))), repair = Hidden(Ui("btnRepair", typeof(Button))), stop = Hidden(Ui("stop"));
		GameObject death = Hidden(Ui("deathWindow"));
		GameObject gas = Ui("gas", typeof(RCCUIController)), brake = Ui("brake", typeof(RCCUIController));
		Ui("fader", typeof(Image), typeof(fader)).GetComponent<Image>().color = new Color(1, 0, 0, 0.5f);
		Make("Icon", Ui("Arrow2D", typeof(Arrow2D)), typeof(RectTransform));
		Ui("hideButton", typeof(Image), typeof(Button), typeof(hideme));
		// The testPanel is the only object in TestActivator's private list.
		Set(Add<TestActivator>("TestActivator", null), "testGameObjects", new[] { Ui("testPanel") });

		var sky = new Material { name = "sky" };
		// The same material goes to RenderSettings and to DayNight, so the sun's changes reach the
		// skybox.
		RenderSettings.skybox = sky;
		var sun = Add<DayNight>("Sun", null, typeof(Light));
		sun.skyBox = sky;
		sun.dayCol = new Color(1, 0.95f, 0.8f, 1);
		sun.nightCol = new Color(0.05f, 0.05f, 0.2f, 1);

		gc.trShop = Add<truckShopManager>("TruckShop", null);
		// Prices follow truckChanger order: truck 0 costs 0, truck 1 5000 and truck 2 15000.
		gc.trShop.truckShop = new[] { 0, 5000, 15000 }.Select(p => new truckShopManager.ShopTruck { Price = p }).ToArray();

		gc.truckChanger = new GameObject[3];
		gc.truckDummyes = new GameObject[3];
		gc.missionArrow = new GameObject[3];
		string[] cargoNames = { "Wood", "Fuel", "Cars" };
		for (int t = 0; t < 3; t++)
		{
			// All trucks start inactive, which Program.Print reports as "in the garage".
			var truck = gc.truckChanger[t] = Hidden(Make("Truck" + t, null, typeof(Rigidbody), typeof(Collider), typeof(RCCCarControllerV2), typeof(TruckManager)));
			truck.GetComponent<Rigidbody>().mass = 1500;
			truck.GetComponent<Collider>().radius = 2;
			var tm = truck.GetComponent<TruckManager>();
			tm.nameTruck = "Truck " + t;
			tm.GameManager = gc;
			tm.shop = gc.trShop;
			tm.cam = cam.GetComponent<Camera>();
			tm.trailers = new[] { Make("Trailer", truck) };
			// Only Light0 starts on, so the printed light index starts at 0.
			tm.lights = Enumerable.Range(0, 3).Select(l => Make("Light" + l, truck, typeof(Light))).ToArray();
			tm.lights[1].SetActive(false);
			tm.lights[2].SetActive(false);
			tm.misCube = cities.Select(c => c.transform).ToArray();
			tm.misManager = Enumerable.Range(0, 3).Select(m => new TruckManager.MissionManager
			{
				id = m, nameMission = cargoNames[m], moneyForMission = 1000 * (m + 1), xpForMission = 50 * (m + 1)
			}).ToArray();
			tm.truckContainer = new TruckManager.TruckInfo
			{
				idTruck = t, startAcceleration = 5 + t, startSpeed = 60 + 10 * t, startHealth = 100, startFuel = 100,
				maxHealth = 100, currentHealth = 100, fuelMax = 100, fuelCurrent = 100, level = 1, xpMax = 500, plp = new[] { gc.hp, gc.fu, gc.sp, gc.ac }
			};
			tm.textConteiner = texts;
			tm.imageConteiner = images;
			tm.stopSignal = stopSignal;
			tm.fineFulles = fine;
			tm.btnRefuels = refuel;
			tm.btnRepair = repair;
			tm.stop = stop;
			tm.deathWindow = death;
			tm.gas = gas;
			tm.brake = brake;
			// Each truck carries its own arrow named "MissionArrow", 4 units above it, so
			// GameObject.Find finds the one on the first active truck.
			gc.missionArrow[t] = Hidden(Make("MissionArrow", truck, typeof(Arrow)));
			gc.missionArrow[t].transform.localPosition = new Vector3(0, 4, 0);
			gc.truckDummyes[t] = Hidden(Make("Dummy" + t, null));
			// Dummies stand in a row at z = 40 with x = -14, -10 and -6; dummy 1 lies inside the
			// garage trigger at (-10, 0, 38).
			gc.truckDummyes[t].transform.position = new Vector3(-14 + 4 * t, 0, 40);
		}
		gc.trCam = follow;
		// The camera follows truck 0 until the scripts change playerCar.
		follow.playerCar = gc.truckChanger[0].transform;

		var map = Make("Map", null, typeof(RectTransform), typeof(Map)).GetComponent<Map>();
		map.Kx = map.Ky = 0.5f;
		// RadarSqrRadius is the square of CircleRadarRadius: 80 × 80 = 6400.
		map.RadarSqrRadius = 80 * 80;
		map.CircleRadarRadius = 80;
		map.BackGround = Make("BackGround", map.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>();
		map.PlayersMark = Make("PlayersMark", map.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>();
		map.objOnMap = Engine.Prefab(Make("Marker", null, typeof(RectTransform), typeof(Image)));
		// One mark per city, each a child of BackGround.
		map.objectsOnTheMap = cities.Select(c =>
		{
			var mark = Make(c.name + "Mark", map.BackGround.gameObject, typeof(RectTransform), typeof(Image));
			return new Map.ObjectOnTheMap { WorldGO = c, WorldTr = c.transform, MapGO = mark, MapTr = mark.GetComponent<RectTransform>() };
		}).ToList();
		// The whole map tree becomes a prefab. When it is instantiated, references inside the tree
		// (BackGround, PlayersMark, the city marks) point at the copies, while WorldGO and WorldTr
		// keep pointing at the scene's cities.
		gc.map = Engine.Prefab(map.gameObject);

		var wpPrefab = Make("Node", null, typeof(WP));
		wpPrefab.tag = "WP";
		// The prefab's link list holds a single null entry.
		wpPrefab.GetComponent<WP>().next_wps = new() { null };
		Engine.Prefab(wpPrefab);
		var road = Make("Road", null);
		// Eight road nodes stand 45° apart on a circle of radius 50, each linked to the next and
		// the previous one, so Node7 leads back to Node0.
		WP[] nodes = Enumerable.Range(0, 8).Select(n => Add<WP>("Node" + n, road)).ToArray();
		for (int n = 0; n < 8; n++)
		{
			nodes[n].gameObject.tag = "WP";
			nodes[n].transform.position = new Vector3(50 * (float)Math.Cos(n * Math.PI / 4), 0, 50 * (float)Math.Sin(n * Math.PI / 4));
			nodes[n].next_wps = new() { nodes[(n + 1) % 8].transform };
			nodes[n].prev_wps = nodes[(n + 7) % 8].transform;
			nodes[n].wpPrefab = wpPrefab;
		}
		// Only Node0 gets CreateCubes.
		nodes[0].gameObject.AddComponent<CreateCubes>().wpPrefab = wpPrefab;

		var bot = Make("Bot", null, typeof(Car), typeof(NavMeshAgent), typeof(Collider));
		// The "car" tag is what Program.Print counts as traffic.
		bot.tag = "car";
		bot.GetComponent<Collider>().radius = 2;
		bot.GetComponent<NavMeshAgent>().speed = 8;
		var traffic = Add<spawnbotonwp>("Traffic", null);
		// The spawner's reference object is the camera, not a truck.
		traffic.car = cam;
		// The bot is taken out of the scene, so it exists only as the spawner's template.
		traffic.botPrefab = Engine.Prefab(bot);
		traffic.maxDistanse = 150;
		// At most three bots live at once, and Car drops those farther than 150 from the camera.
		traffic.maxCountBot = 3;

		var walker = Add<AI>("Pedestrian", null);
		walker.speed = 1.5f;
		walker.transform.position = new Vector3(58, 0, 5);
	});

	/// <summary>The cloud data screen for one book.</summary>
	public static void Cloud(string book) => Engine.Load(() =>
	{
		var canvas = Make("Canvas", null, typeof(RectTransform));
		// TestAds gets its private fields by reflection, as the editor would set them, and its
		// book id from the command line.
		var ads = Add<TestAds>("TestAds", canvas);
		// The loading panel starts active, so the first print reports it as shown.
		Set(ads, "loadingPanel", Make("loadingPanel", canvas, typeof(RectTransform)));
		Set(ads, "statusText", Add<Text>("statusText", canvas));
		Set(ads, "charText", Add<Text>("charText", canvas));
		Set(ads, "bookId", book);
	});
}
