/*
 * Acts as the central game controller, reached through the static Instance. It chooses which truck
 * in truckChanger the player drives, loads and saves progress through PlayerPrefs, and routes UI
 * actions such as buying, upgrades, pausing, respawns and control schemes to that truck's
 * TruckManager and RCCCarControllerV2. Start picks idTruck before LoadPlayerPrefs restores stats,
 * mission, fuel and health and then pauses the game. idTruck is the shared index that nearly every
 * method uses. ChangeTruck swaps the active truck in place, and buyCar builds on it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class GControler : MonoBehaviour {
	/// <summary>
	/// Cached by Instance after the first scene lookup.
	/// </summary>
	static GControler _instance;
	public Texture2D steer;
	bool isPlay;
	/// <summary>
	/// Read by Arrow to choose between the finishCity target and the MisNumber target.
	/// </summary>
	public bool isNewPoint;
    /// <summary>
    /// ChangeTruck leaves only the entry at idTruck active, and every per-truck call indexes this
    /// array with idTruck.
    /// </summary>
    public GameObject[] truckChanger;
    /// <summary>
    /// Parked copies indexed like truckChanger; Start shows one for each owned truck except the one
    /// being driven.
    /// </summary>
    public GameObject[] truckDummyes;
	public RCCCarCamera trCam;
    public int idTruck;
	[System.Serializable]
	public struct lvlsStats{
		public int lvlHealth;
		public int lvlFuel;
		public int lvlSpeed;
		public int lvlAcceleration;
	}
	public truckShopManager trShop;

	public TruckManager manag;

	/// <summary>
	/// No field holds the value: every get and set goes to the PlayerPrefs key money, which
	/// defaults to 0, so the amount survives scene loads.
	/// </summary>
	public int money{
		get{ return PlayerPrefs.GetInt ("money", 0); }
		set{ PlayerPrefs.SetInt ("money",value); }
	}
	public int MisNumber;
	public bool isADS;
    public float timer;
	float timerAds;
	/// <summary>
	/// Row r applies when r+1 trucks are owned, and column a is the percent weight of the a-th
	/// owned truck in index order. Start adds a row's weights cumulatively until they exceed a roll
	/// of 0 to 99.
	/// </summary>
	float[,] chanceTable = new float[,] {
		{100,0,0,0,0,0,0,0},
		{25,75,0,0,0,0,0,0},
		{25,25,50,0,0,0,0,0},
		{20,20,20,40,0,0,0,0},
		{15,15,15,15,40,0,0,0},
        {14,14,14,14,14,30,0,0},
        {11.6f,11.6f,11.6f,11.6f,11.6f,11.6f,30,0},
        {10,10,10,10,10,10,10,30}
    };

    public void AddMoney(int amount)
    {
        // No lower bound is applied here, unlike money_pine.
        money += amount;
    }
    bool OnLow;
	public int boughtTruck;
	/// <summary>
	/// Time.timeScale persists across scene loads, so resetting it here undoes a pause carried over
	/// from the previous scene.
	/// </summary>
	void Awake () {
		Instantiate (map);
		Time.timeScale = 1f;
	}
	public struct PositionLoc{
		public Vector3 posTruck;
		public Vector3 rotTruck;
	}
	public PositionLoc posContainer;
	public lvlsStats stats;
	public fuckOff hp , fu ,sp ,ac;
	public int tutorNeed;
	public GameObject tutor;
	public GameObject map;
	/// <summary>
	/// The first access searches the scene and later ones reuse the cached reference; the result is
	/// null if no GControler exists.
	/// </summary>
	public static GControler Instance{
		get{
			if (_instance == null) {
				_instance = FindObjectOfType<GControler>();
			}
			return _instance;
		}
	} 
	int missidRemember;
	public GameObject susla , btnLow;
	public missFailed mf;
	public GameObject[] missionArrow;
	public GameObject loading;
	public Button arrowsControls;
	public GameObject winPanel;
	void Start () {
        // Trucks 0 and 1 are always marked owned, so ownedTrucks holds at least two entries
        // whenever truckChanger has two or more.
        PlayerPrefs.SetInt("Owned0", 1);
        PlayerPrefs.SetInt("Owned1", 1);
        List<int> ownedTrucks = new List<int>();
        for(int i = 0 ; i < truckChanger.Length ;i++){
            if(PlayerPrefs.GetInt("Owned" + i,0) == 1){
                ownedTrucks.Add(i);
                truckDummyes[i].SetActive(true);
            }
        }

		// When NewTruck is at its default of -1, no truck is fixed and one is drawn from the owned
		// trucks. With two owned, row 1 is 25, 75: a roll of 10 is below 25 and picks
		// ownedTrucks[0], while a roll of 60 is below 100 and picks ownedTrucks[1].
		if (PlayerPrefs.GetInt("NewTruck", -1) == -1) {
			int rndIdTruck = Random.Range (0, 100);
			float chance = 0;
            
			for (int a = 0; a < ownedTrucks.Count; a++) {
				chance += chanceTable [ownedTrucks.Count - 1, a];
				if (rndIdTruck < chance) {
					idTruck = ownedTrucks[a];
					break;
				}
			}
		} else {
			idTruck = PlayerPrefs.GetInt ("NewTruck", 0);
		}
        
        // The driven truck's dummy is hidden after the dummy loop, so it does not stand beside the
        // real truck.
        truckDummyes[idTruck].SetActive(false);
        // LoadPlayerPrefs indexes by idTruck, so it must run after the choice above.
        LoadPlayerPrefs ();
		isPlay = true;
	}

	void Update () {
		// Pressing the 0 key runs Replay.
		if(Input.GetKeyDown(KeyCode.Alpha0)){Replay();}
		if(Screen.sleepTimeout == 0){
			RenderSettings.skybox = null;
		}
	}
	void LoadPlayerPrefs(){
        truckChanger[idTruck].GetComponent<TruckManager>().SetVariables();
		tutorNeed = PlayerPrefs.GetInt ("tutorNeed");
		truckChanger[idTruck].GetComponent<TruckManager>().startCity = PlayerPrefs.GetInt("startCity");
		truckChanger[idTruck].GetComponent<TruckManager>().finishCity = PlayerPrefs.GetInt("finishCity");
		stats.lvlHealth = PlayerPrefs.GetInt ("lvlHealth");
		stats.lvlFuel = PlayerPrefs.GetInt ("lvlFuel");
		stats.lvlSpeed = PlayerPrefs.GetInt ("lvlSpeed");
		stats.lvlAcceleration = PlayerPrefs.GetInt ("lvlAcceleration");
        // The per-truck Speed and Brake levels replace the global lvlSpeed and lvlAcceleration
        // values just read.
        stats.lvlSpeed = PlayerPrefs.GetInt ("Speed" + idTruck);
		stats.lvlAcceleration = PlayerPrefs.GetInt ("Brake" + idTruck);
		boughtTruck = PlayerPrefs.GetInt ("boughtTruck");

        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;

        // Marks trucks 0 through boughtTruck as free; for example, boughtTruck 2 zeroes the prices
        // of entries 0, 1 and 2.
        for (int i = 0; i < boughtTruck + 1; i++)
        {
            trShop.truckShop[i].Price = 0;
        }
		hp.lvlSusla = stats.lvlHealth;
		fu.lvlSusla = stats.lvlFuel;
		sp.lvlSusla = stats.lvlSpeed;
		ac.lvlSusla = stats.lvlAcceleration;

		// Restores a saved mission with its id and destination. misCube is indexed by fCity-1, so
		// city ids start at 1.
		if (PlayerPrefs.GetInt ("MissionTaked") == 1) {
			truckChanger [idTruck].GetComponent<TruckManager> ().missionGiver (
                PlayerPrefs.GetInt ("MissID"), PlayerPrefs.GetInt ("fCity")
            );
			truckChanger [idTruck].GetComponent<TruckManager> ().misCube[PlayerPrefs.GetInt ("fCity") - 1].gameObject.SetActive(true);
		}


        Debug.Log("PlayerPrefs Loaded");
		tutor.SetActive (true);
        // Loading ends paused with the tutor shown; PauseUnpause(0) also removes the steering
        // wheel texture.
        PauseUnpause(0);
        // Fuel and health are restored only when both keys exist; otherwise the truck keeps its
        // current values.
        if (PlayerPrefs.HasKey("FUEL") && PlayerPrefs.HasKey("HEALTH"))
        {
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = PlayerPrefs.GetFloat("FUEL");
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = PlayerPrefs.GetFloat("HEALTH");
        }
    }
	/// <summary>
	/// Stores tutorNeed and flushes it, then deletes the stats, truck id, saved pose and
	/// boughtTruck; this method does not flush those deletions itself.
	/// </summary>
	public void SaveTutor(){
		PlayerPrefs.SetInt ("tutorNeed", tutorNeed);
		PlayerPrefs.Save ();
        PlayerPrefs.DeleteKey("lvlHealth");
        PlayerPrefs.DeleteKey("lvlFuel");
        PlayerPrefs.DeleteKey("lvlSpeed");
        PlayerPrefs.DeleteKey("lvlAcceleration");
        PlayerPrefs.DeleteKey("idTruck");
        PlayerPrefs.DeleteKey("pos.x" );
        PlayerPrefs.DeleteKey("pos.y" );
        PlayerPrefs.DeleteKey("pos.z" );
        PlayerPrefs.DeleteKey("rot.x");
        PlayerPrefs.DeleteKey("rot.y");
        PlayerPrefs.DeleteKey("rot.z");
        PlayerPrefs.DeleteKey("boughtTruck");
    }
    public void SavePlayerPrefs()
    {
        // Saving always stores tutorNeed as 1.
        tutorNeed = 1;
        PlayerPrefs.SetInt("tutorNeed", tutorNeed);
		PlayerPrefs.SetInt ("startCity", truckChanger[idTruck].GetComponent<TruckManager>().startCity);
		PlayerPrefs.SetInt ("finishCity", truckChanger[idTruck].GetComponent<TruckManager>().finishCity);
        PlayerPrefs.SetInt("lvlHealth" , stats.lvlHealth);
        PlayerPrefs.SetInt("lvlFuel" , stats.lvlFuel);
        PlayerPrefs.SetInt("lvlSpeed" , stats.lvlSpeed);
        PlayerPrefs.SetInt("lvlAcceleration" , stats.lvlAcceleration);
        // Per-truck keys are written next to the global ones so each truck keeps its own levels.
        PlayerPrefs.SetInt("Speed" + idTruck, stats.lvlSpeed);
        PlayerPrefs.SetInt("Brake" + idTruck, stats.lvlAcceleration);
		PlayerPrefs.SetInt ("idTruck" , idTruck);

        // Rescue reads this saved pose back.
        PlayerPrefs.SetFloat("pos.x", truckChanger[idTruck].transform.position.x);
        PlayerPrefs.SetFloat("pos.y", truckChanger[idTruck].transform.position.y);
        PlayerPrefs.SetFloat("pos.z", truckChanger[idTruck].transform.position.z);
        PlayerPrefs.SetFloat("rot.x", truckChanger[idTruck].transform.rotation.eulerAngles.x);
        PlayerPrefs.SetFloat("rot.y", truckChanger[idTruck].transform.rotation.eulerAngles.y);
        PlayerPrefs.SetFloat("rot.z", truckChanger[idTruck].transform.rotation.eulerAngles.z);
        PlayerPrefs.SetInt("boughtTruck" , boughtTruck);

        PlayerPrefs.SetFloat("FUEL", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent);
        PlayerPrefs.SetFloat("HEALTH" , truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth);
		bool missTaked = false;
		// Only the first three misManager entries are checked; if several are taken, the highest
		// index ends up in MissID.
		for(int i = 0; i < 3; i++){
			if(truckChanger[idTruck].GetComponent<TruckManager>().misManager[i].misTaked == true){
				missTaked = true;
				PlayerPrefs.SetInt ("MissID", i);
				PlayerPrefs.SetInt ("fCity", truckChanger[idTruck].GetComponent<TruckManager>().finishCity);
			}
		}
		if (missTaked) {
			PlayerPrefs.SetInt ("MissionTaked", 1);
		} else {
			PlayerPrefs.SetInt ("MissionTaked", 0);
		}
        PlayerPrefs.Save();
    }
	/// <summary>
	/// The active truck lends its position and rotation to every truck before all are deactivated,
	/// so the chosen one appears in the same spot. activeInHierarchy is read before that truck's
	/// own SetActive(false). If no truck is active, the poses stay as they are.
	/// </summary>
	public void ChangeTruck(bool needSave){
        foreach(GameObject truck in truckChanger){
            if(truck.activeInHierarchy){
				foreach(GameObject eachTruck in truckChanger){
					eachTruck.transform.position = truck.transform.position;
					eachTruck.transform.rotation = truck.transform.rotation;
				}
            }
            truck.SetActive(false);
        }

        truckChanger[idTruck].SetActive(true);
        // Multiplying by zero clears any velocity the truck carried.
        truckChanger[idTruck].GetComponent<Rigidbody>().velocity *= 0f;
        truckChanger[idTruck].GetComponent<RCCCarControllerV2>().canControl = true;
        trCam.playerCar = truckChanger[idTruck].transform;
        if (needSave) {
            SavePlayerPrefs();
        }
        // After every swap, mission 0 is searched and the active truck's arrow is shown.
        missionSearch(0);
    }
    public void PauseUnpause(int timeScale){
        // timeScale is used directly as Time.timeScale: 0 pauses and 1 resumes.
        Time.timeScale = timeScale;
        // The steering wheel texture is cleared while paused and restored from steer otherwise.
        if(timeScale == 0){
            truckChanger [idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
        }else{
			truckChanger [idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = steer;
        }
    }

	public void money_pine(){
		// Costs 300 with a floor at zero, so 200 becomes 0. Health and fuel are then refilled to
		// their maxima and the death window is closed.
		money = Mathf.Max(money - 300, 0);
		truckChanger [idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = truckChanger [idTruck].
            GetComponent<TruckManager>().truckContainer.maxHealth;
		truckChanger [idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = truckChanger [idTruck].
            GetComponent<TruckManager>().truckContainer.fuelMax;
		truckChanger [idTruck].GetComponent<TruckManager>().deathWindow.SetActive (false);
	}

	public void LoadMenu(){
		// Scene 0 is loaded here, while Death and loadGame load scene 1.
		Application.LoadLevel (0);
	}

	public Text failText;
	public void TextShow(string text, Color color){
		failText.gameObject.SetActive (true);
		failText.text = text;
		failText.color = color;
	}

    /// <summary>
    /// 1 selects accelerometer steering, 2 the steering wheel, and 3 neither; any other value
    /// changes nothing.
    /// </summary>
    public void ChangeControl(int control)
    {
        if (control == 1)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        if (control == 2)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        if (control == 3)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
    }

    /// <summary>
    /// Toggles low mode. On adds 3000 torque, caps maxspeed at 15 and sets mass to 800. Off removes
    /// the same 3000, sets mass to 1500 and restores maxspeed as startSpeed plus 5 per speed level,
    /// so level 2 gives startSpeed + 10.
    /// </summary>
    public void Low(){
		OnLow = !OnLow;
		if (OnLow) {
			truckChanger[idTruck].GetComponent<RCCCarControllerV2>().engineTorque += 3000;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().maxspeed = 15;
            truckChanger[idTruck].GetComponent<Rigidbody>().mass = 800;
        } else {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().engineTorque -= 3000;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().maxspeed = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.startSpeed + 5 * stats.lvlSpeed;
            truckChanger[idTruck].GetComponent<Rigidbody>().mass = 1500;
		}
	}

	/// <summary>
	/// Delegates to the active truck, then shows the mission arrow that shares its index.
	/// </summary>
	public void missionSearch(int mission){
        truckChanger[idTruck].GetComponent<TruckManager>().MissionSearch(mission);
		missionArrow[idTruck].SetActive (true);
	}
	/// <summary>
	/// upgStats, reSpawn and lightChanger each pass straight through to the active truck's
	/// TruckManager.
	/// </summary>
	public void upgStats(int idstat){
        truckChanger[idTruck].GetComponent<TruckManager>().Upgrade(idstat);
	}
	public void reSpawn(bool fuel){

        truckChanger[idTruck].GetComponent<TruckManager>().ReSpawn(fuel);
    }

	public void lightChanger(){
        truckChanger[idTruck].GetComponent<TruckManager>().LightsController();
	}

	public void buyCar(){
		// Requires enough money and a shop index at most one past boughtTruck, so paid trucks
		// unlock in order; with boughtTruck 1, index 2 is allowed but 3 is not.
		if (money >= trShop.truckShop [trShop.i].Price && boughtTruck + 1 >= trShop.i) {
			// Only a paid purchase advances boughtTruck; switching to a free entry does not count.
			if (trShop.truckShop [trShop.i].Price > 0) {
				boughtTruck++;
			}
            // The mission id and destination are copied before dismis() and written onto the bought
            // truck, truckChanger[idTruck], afterwards.
            missidRemember = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId;
            money -= trShop.truckShop [trShop.i].Price;
			// Zeroing the price makes later selections of this truck free.
			trShop.truckShop [trShop.i].Price = 0;
			int buffCity = truckChanger[idTruck].GetComponent<TruckManager> ().finishCity;
			int buffTruck = idTruck;
			// idTruck switches to the purchased truck here, so later calls, dismis included, act
			// on it while buffTruck still names the previous one.
			idTruck = trShop.i;
			PlayerPrefs.SetInt("Owned" + idTruck, 1);
            if(truckChanger [buffTruck].GetComponent<TruckManager> ().truckContainer.missionTaked){dismis();
				truckChanger [idTruck].GetComponent<TruckManager> ().finishCity = buffCity;
				truckChanger[idTruck].GetComponent<TruckManager> ().misCube [truckChanger[idTruck].GetComponent<TruckManager> ().finishCity - 1].gameObject.SetActive(true);
				truckChanger[idTruck].GetComponent<TruckManager> ().truckContainer.misId = missidRemember;
				truckChanger[idTruck].GetComponent<TruckManager>().missionGiver(missidRemember,buffCity);
			}
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
            // ChangeTruck(true) moves the new truck to the old one's pose and saves.
            ChangeTruck (true);
		}
	}
	public void missionFaild(){
		mf.failed = true;
		mf.gameObject.SetActive(true);
        GBNHZshow.Instance.Show("lose");
    }
	public void dismis(){
		truckChanger[idTruck].GetComponent<TruckManager>().dissmis();
	}
	/// <summary>
	/// Clears only the saved pose, so Rescue falls back to its default coordinates, then loads
	/// scene 1.
	/// </summary>
	public void Death(){
		PlayerPrefs.DeleteKey ("pos.x" );
		PlayerPrefs.DeleteKey ("pos.y" );
		PlayerPrefs.DeleteKey ("pos.z" );
		PlayerPrefs.DeleteKey ("rot.x");
		PlayerPrefs.DeleteKey ("rot.y");
		PlayerPrefs.DeleteKey ("rot.z");
		Application.LoadLevel (1);
	}
	/// <summary>
	/// Clears the tutor flag, stats, truck id, pose and boughtTruck but keeps money, owned flags,
	/// cities, mission, fuel and health keys, then loads scene 1.
	/// </summary>
	public void loadGame(){
        PlayerPrefs.DeleteKey("tutorNeed");
        PlayerPrefs.DeleteKey("lvlHealth");
        PlayerPrefs.DeleteKey("lvlFuel");
        PlayerPrefs.DeleteKey("lvlSpeed");
        PlayerPrefs.DeleteKey("lvlAcceleration");
        PlayerPrefs.DeleteKey("idTruck");
        PlayerPrefs.DeleteKey("pos.x");
        PlayerPrefs.DeleteKey("pos.y");
        PlayerPrefs.DeleteKey("pos.z");
        PlayerPrefs.DeleteKey("rot.x");
        PlayerPrefs.DeleteKey("rot.y");
        PlayerPrefs.DeleteKey("rot.z");
        PlayerPrefs.DeleteKey("boughtTruck");
        Application.LoadLevel (1);
	}
	/// <summary>
	/// Refills the active truck's health and fuel and aligns the camera with it before the tilt
	/// checks below.
	/// </summary>
	public void Replay(){
		truckChanger [idTruck].GetComponent<TruckManager> ().truckContainer.currentHealth = truckChanger [idTruck].
            GetComponent<TruckManager> ().truckContainer.maxHealth;
		truckChanger [idTruck].GetComponent<TruckManager> ().truckContainer.fuelCurrent = truckChanger [idTruck].
            GetComponent<TruckManager> ().truckContainer.fuelMax;
        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;
        // These checks use this controller's own transform. Euler angles run from 0 to 360, so a
        // value between 60 and 300 means a lean past 60 degrees either way: z of 90 resets
        // rotation and lifts by 3, while z of 350, a 10-degree lean, is left alone.
        if (transform.eulerAngles.z < 300){if (transform.eulerAngles.z > 60){
				transform.rotation = Quaternion.identity;
				transform.position = new Vector3(transform.position.x , transform.position.y + 3, transform.position.z);
			}
		}
		if (transform.eulerAngles.x < 300){if (transform.eulerAngles.x > 60){
				transform.rotation = Quaternion.identity;
				transform.position = new Vector3(transform.position.x , transform.position.y + 3, transform.position.z);
			}
		}
		truckChanger [idTruck].GetComponent<TruckManager>().deathWindow.SetActive (false);
		// The truck is raised 2 units and turned to the opposite heading with pitch and roll
		// cleared.
		truckChanger [idTruck].transform.position = new Vector3 (truckChanger[idTruck].transform.position.x, truckChanger[idTruck].transform.position.y + 2, truckChanger[idTruck].transform.position.z);
        truckChanger[idTruck].transform.rotation = Quaternion.Euler(new Vector3(0, truckChanger[idTruck].transform.eulerAngles.y + 180, 0));
        // Every object tagged car is destroyed after its spawner's currentCountBot is reduced, so
        // each must carry a Car component.
        GameObject[] allcars = GameObject.FindGameObjectsWithTag("car");
        foreach (GameObject car in allcars){

            car.GetComponent<Car>().spawner.currentCountBot--;
            Destroy(car);
        }
        // Resumes time and restores the wheel texture, then sets once on every truck's
        // TruckManager.
        PauseUnpause (1);
		foreach(GameObject truck in truckChanger){
			truck.GetComponent<TruckManager> ().once = true;
		}
	}
	/// <summary>
	/// Clears traffic the same way as Replay and shows the loading object with its timer set to 2.
	/// It then moves the truck to the pose saved by SavePlayerPrefs, or to fixed default
	/// coordinates when none is saved, with 1.5 added to y.
	/// </summary>
	public void Rescue(){
		GameObject[] allcars = GameObject.FindGameObjectsWithTag("car");
		foreach (GameObject car in allcars){
			car.GetComponent<Car>().spawner.currentCountBot--;
			Destroy(car);
		}
		loading.GetComponent<loadingTimer> ().timer = 2;
		loading.SetActive (true);
        truckChanger[idTruck].transform.position = new Vector3(PlayerPrefs.GetFloat("pos.x", 11.3f),
                                                                PlayerPrefs.GetFloat("pos.y", -50.09f) + 1.5f,
                                                                PlayerPrefs.GetFloat("pos.z", 375.5f));
        truckChanger[idTruck].transform.rotation = Quaternion.Euler(new Vector3(
                                                                PlayerPrefs.GetFloat("rot.x", 0f),
                                                                PlayerPrefs.GetFloat("rot.y", 112.9f),
                                                                PlayerPrefs.GetFloat("rot.z", 0f)));
        // Zeroing the velocity keeps the truck from carrying momentum to the new spot.
        truckChanger[idTruck].GetComponent<Rigidbody>().velocity = Vector3.zero;
        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;
    }
	public void MenuAdsTrigger(){
        // Only writes the FromGameToMenu flag; nothing shown here reads it.
        PlayerPrefs.SetInt ("FromGameToMenu", 1);
    }
}
