/*
 * Runs the player truck's state: health, fuel, experience, money and mission progress, shown
 * through HUD texts and bars. Each Update locks the shop during a mission, checks for death by
 * health or fuel, advances refuelling or repair and runs the garage speeding timer, then refreshes
 * the HUD. Missions start in MissionSearch, which picks the nearest cube and loads cargo, and
 * continue in MissionSet, which picks a destination. Entering the destination trigger calls
 * MissionComplite. Upgrade levels are stored in GameManager.stats and feed the stat formulas in
 * OnEnable, SetVariables and Upgrade.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TruckManager : MonoBehaviour
{
    static TruckManager _instance;

    public static TruckManager Instance
    {
        get
        {
            // Looked up once and cached; returns null if no TruckManager exists in the scene.
            if (_instance == null)
                _instance = FindObjectOfType<TruckManager>();

            return _instance;
        }
    }

	/// <summary>
	/// Per-mission data. misTaked marks the active slot, and missionGiver stores the destination
	/// city in locationId.
	/// </summary>
	[Serializable]
	public struct MissionManager
	{
		public bool misTaked;
		public int locationId;
		public string nameMission;
		public int moneyForMission;
		public int xpForMission;
        public int id;
        public Text nameMissionTEXT;
        public Text moneyForMissionTEXT;
        public Text xpForMissionTEXT;
	}
    public string nameTruck;

    public Camera cam;
    public GameObject[] trailers;

	/// <summary>
	/// Indexed by the mission id passed to missionGiver and by truckContainer.misId.
	/// </summary>
	public MissionManager[] misManager = new MissionManager[3];
    public int startCity;
    public int finishCity;


    public GameObject stopSignal;
	public Image fineFulles;
	
    private bool isAds;
	private float timerAds;
    
    /// <summary>
    /// Set by ReSpawn and cleared in Update once the tank or health is full.
    /// </summary>
    public bool isRefuels, isRepair;
    /// <summary>
    /// Blocks a second refuel or repair purchase while one is running; cleared when that one
    /// finishes.
    /// </summary>
    private bool iPressed;
	public GameObject btnRefuels, btnRepair, stop;
	/// <summary>
	/// The start* fields are base stats. maxHealth and fuelMax are derived from them plus the
	/// upgrade levels. plp entries 0 to 3 show the health, fuel, speed and acceleration levels.
	/// </summary>
	[Serializable]
	public struct TruckInfo
    {
		public int misId;
		public int startAcceleration, startSpeed, startHealth, startFuel, level,xpMax,
            maxHealth, fuelMax,idTruck,movedCargo;
		public float xpCurrent, currentHealth, fuelCurrent;
		public bool missionTaked;
		public fuckOff[] plp;
    }
	[Serializable]
	public struct TextManager
    {
		public Text missionText,moneyForMissionText,xpForMissionText;
		public Text truckNameText,levelText,moneyCurrentText;
        public Text countHealth, countFuel, countSpeed, countAccel, infoHealth, infoFuel, infoSpeed, infoAccel;
    }
	[Serializable]
	public struct ImageContainer
    {
		public Image healthBar,cargoHealthBar, fuelBar, xpBar;
        public Button btnMiss, btnShop, btnShop2;
    }
	public TruckInfo truckContainer;
	public TextManager textConteiner;
	public ImageContainer imageConteiner;

    public GameObject[] lights;
    /// <summary>
    /// Index of the active light set, cycled from 0 to 2 by LightsController.
    /// </summary>
    int lightId;

    public GameObject city_1, city_2, city_3;
    public GameObject gas, brake;
    CargoManager carg;
    private float fineTimer;
    bool fineBool;
    /// <summary>
    /// MissionSearch reads indices 0 to 11, and MissionSet reads finishCity-1 for a city from 1 to
    /// 12, so twelve entries are needed.
    /// </summary>
    public Transform[] misCube;
    float distToCube;

    private void Awake()
    {
        distToCube = 1000000000;
    }

    public truckShopManager shop;
    public GControler GameManager;
    public GameObject deathWindow;
    public Res_Car mySpawnPoint;
    public bool once = false;
    private GameObject colledObj;

    void OnEnable()
    {
        // Recomputes the limits from upgrade levels each time the truck is enabled. For example,
        // startHealth 100 at lvlHealth 3 gives 160, and startAcceleration 5 at lvlAcceleration 2
        // gives torque 500+500=1000. Current health and fuel are not refilled here.
        truckContainer.maxHealth = truckContainer.startHealth + 20 * GameManager.stats.lvlHealth;
        truckContainer.fuelMax = truckContainer.startFuel + 20 * GameManager.stats.lvlFuel;
        GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.stats.lvlSpeed;
        GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.stats.lvlAcceleration;
    }

    /// <summary>
    /// Zeroes both pedals, opens the death window, removes the steering wheel and pauses with
    /// timeScale 0. Clearing once keeps Update's health check from repeating the same steps.
    /// </summary>
    public void Lose()
    {
        gas.GetComponent<RCCUIController>().input = 0;
        brake.GetComponent<RCCUIController>().input = 0;
        deathWindow.SetActive(true);
        GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
        Time.timeScale = 0;
        once = false;
        GBNHZshow.Instance.Show("lose");
    }


    void Update()
    {
        if (truckContainer.missionTaked)
        {
            imageConteiner.btnShop.interactable = false;
            imageConteiner.btnShop2.interactable = false;
        }
        else
        {
            imageConteiner.btnShop.interactable = true;
            imageConteiner.btnShop2.interactable = true;
        }

        // Written every frame so that GControler always knows which truck is active.
        GameManager.idTruck = truckContainer.idTruck;

        // Fires only while once is true, and clears it, so the death handling runs one time per
        // arming.
        if (truckContainer.currentHealth <= 0 && once)
        {
            gas.GetComponent<RCCUIController>().input = 0;
            brake.GetComponent<RCCUIController>().input = 0;
            deathWindow.SetActive(true);
            GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
            Time.timeScale = 0;
            once = false;
        }
        // Has no once guard, so it repeats every frame while fuel is at or below zero; Update
        // keeps running at timeScale 0.
        if (truckContainer.fuelCurrent <= 0)
        {
            gas.GetComponent<RCCUIController>().input = 0;
            brake.GetComponent<RCCUIController>().input = 0;
            deathWindow.SetActive(true);
            Time.timeScale = 0;
        }

        if (isRefuels)
        {
            gas.GetComponent<RCCUIController>().input = 0;
            brake.GetComponent<RCCUIController>().input = 0;
			// Adds 6 fuel per second of scaled time while both pedals are held at zero. For
			// example, going from 40 to a fuelMax of 100 takes 10 s, after which the button, the
			// flash and the purchase lock are cleared.
			truckContainer.fuelCurrent += Time.deltaTime * 6;
            imageConteiner.fuelBar.GetComponent<flashBar>().needFlash = true;
            if (truckContainer.fuelCurrent >= truckContainer.fuelMax)
            {
                isRefuels = false;
                btnRefuels.SetActive(false);
                imageConteiner.fuelBar.GetComponent<flashBar>().needFlash = false;
                iPressed = false;
            }
        }
        if (isRepair)
        {
            gas.GetComponent<RCCUIController>().input = 0;
            brake.GetComponent<RCCUIController>().input = 0;
            // Adds 10 health per second until maxHealth, then ends the same way refuelling does.
            truckContainer.currentHealth += Time.deltaTime *10;
            imageConteiner.healthBar.GetComponent<flashBar>().needFlash = true;
            if (truckContainer.currentHealth >= truckContainer.maxHealth)
            {
                isRepair = false;
                btnRepair.SetActive(false);
                imageConteiner.healthBar.GetComponent<flashBar>().needFlash = false;
                iPressed = false;
            }
        }
        if (fineBool)
        {
            // Shows the fraction of the 10-second countdown used. At speed 61 or above the timer
            // runs down, so after 4 s it is 6 and the fill is 0.4. The timer resets to 10 when it
            // reaches 0 or when the truck slows below 61.
            fineFulles.fillAmount = 1 - timer / 10;
            if (GetComponent<RCCCarControllerV2>().speed >= 61)
            {
                timer -= Time.deltaTime;
                stopSignal.GetComponent<flashBar>().needFlash = true;
                if(timer <= 0)
                {
                    timer = 10;
                }
            }
            else
            {
                stopSignal.GetComponent<flashBar>().needFlash = false;
                timer = 10;
            }
        }


        TextControler();
        ImageControler();
    }

    /// <summary>
    /// Starts at 5, but entering or leaving a garage always resets it to 10 first.
    /// </summary>
    private float timer = 5;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Water"))
        {
            Lose();
        }

        // Each tag is tested separately, so one collider can trigger more than one block.
        if (coll.CompareTag("garage"))
        {
            stopSignal.SetActive(true);
            fineBool = true;
            timer = 10;
        }
        // The refuel and repair buttons appear only if there is something to refill.
        if (coll.CompareTag("fuel") && truckContainer.fuelCurrent < truckContainer.fuelMax)
        {
            btnRefuels.SetActive(true);
            stop.SetActive(true);
        }
        if (coll.CompareTag("repair") && truckContainer.currentHealth < truckContainer.maxHealth)
        {
            btnRepair.SetActive(true);
            stop.SetActive(true);
        }

        if (coll.CompareTag("missionTaker") && truckContainer.missionTaked)
        {
            // A delivery counts only at the city whose cityId equals the chosen finishCity.
            if (finishCity == coll.GetComponent<CityInfo>().cityId)
            {
                MissionComplite();
                coll.GetComponent<missionGiverCargo>().Invis();
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("garage"))
        {
            stopSignal.SetActive(false);
            fineBool = false;
            timer = 10;
        }
        // Hides the button and the stop marker only; a refill already under way carries on.
        if (coll.CompareTag("fuel"))
        {
            btnRefuels.SetActive(false);
            stop.SetActive(false);
        }
        if (coll.CompareTag("repair"))
        {
            btnRepair.SetActive(false);
            stop.SetActive(false);
        }
    }
    void OnCollisionEnter(Collision coll)
    {
        // Each pedal input drops by impact speed / 200, so a 50-unit relative velocity removes
        // 0.25.
        if (gas.GetComponent<RCCUIController>().input > 0)
            gas.GetComponent<RCCUIController>().input -= coll.relativeVelocity.magnitude / 200;
        
        if(brake.GetComponent<RCCUIController>().input > 0)
            brake.GetComponent<RCCUIController>().input -= coll.relativeVelocity.magnitude / 200;
    }

    void TextMission(int id)
    {
        // Any id of 4 or more shows dashes; MissionComplite passes 4 to clear the panel.
        if(id<4)
        {
            textConteiner.missionText.text = "Cargo: " + misManager[id].nameMission;
            textConteiner.moneyForMissionText.text = "Money: " + misManager[id].moneyForMission.ToString();
            textConteiner.xpForMissionText.text = "Experience: " + misManager[id].xpForMission.ToString();
        }
        else
        {
            textConteiner.missionText.text = "Cargo: " + "-";
            textConteiner.moneyForMissionText.text = "Money: " + "-";
            textConteiner.xpForMissionText.text = "Experience: " + "-";
        }
    }

    void TextControler()
    {
        textConteiner.levelText.text = truckContainer.level.ToString();
        textConteiner.moneyCurrentText.text = GameManager.money.ToString();
    }

    void ImageControler()
    {
        // Fill amounts are current/max ratios; maxHealth and fuelMax come from OnEnable,
        // SetVariables or Upgrade.
        imageConteiner.healthBar.fillAmount = truckContainer.currentHealth / truckContainer.maxHealth;
        imageConteiner.fuelBar.fillAmount = truckContainer.fuelCurrent / truckContainer.fuelMax;
        imageConteiner.xpBar.fillAmount = truckContainer.xpCurrent / truckContainer.xpMax;

        if (truckContainer.missionTaked)
        {
            // The parent of the cargo bar is toggled only when its state differs from
            // missionTaked, and the mission button is locked while a mission is active.
            if (!imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.activeInHierarchy)
            {
                imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.SetActive(true);
                imageConteiner.btnMiss.interactable = false;
            }
            
        }
        else
        {
            if (imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.activeInHierarchy)
            {
                imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.SetActive(false);
                imageConteiner.btnMiss.interactable = true;
            }
        }
    }

    /// <summary>
    /// Pays the experience and money of every taken slot and clears all slot flags. It then hides
    /// trailers and mission cubes, saves, opens the win panel and pauses the game.
    /// </summary>
    void MissionComplite()
    {
        for (int i = 0; i < misManager.Length; i++)
        {
            if (misManager[i].misTaked)
            {
                truckContainer.xpCurrent += misManager[i].xpForMission;
                GameManager.money += misManager[i].moneyForMission;
                GBNHZshow.Instance.Show("win");
                truckContainer.movedCargo += 1;
                TextMission(4);
                truckContainer.missionTaked = false;
                misManager[i].misTaked = false;
            }
            misManager[i].misTaked = false;
        }
        
        foreach (var item in trailers)
        {
            item.SetActive(false);
        }
        foreach (var item in misCube)
        {
            item.gameObject.SetActive(false);
        }

        GameManager.TextShow("MISSION COMPLETE",Color.green);
        GameManager.SavePlayerPrefs();
        GControler.Instance.missionArrow[GControler.Instance.idTruck].SetActive(false);
        GControler.Instance.winPanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void missionGiver(int mission, int city)
    {
        // Marks the slot as taken, records the destination and updates the mission texts.
        misManager[mission].misTaked = true;
        misManager[mission].locationId = city;
        truckContainer.missionTaked = true;
        TextMission(mission);
    }

    /// <summary>
    /// Same formulas as OnEnable, but it also fills current health and fuel to their new maximums.
    /// </summary>
    public void SetVariables()
    {
        truckContainer.maxHealth = truckContainer.startHealth + 20 * GameManager.stats.lvlHealth;
        truckContainer.currentHealth = truckContainer.maxHealth;

        truckContainer.fuelMax = truckContainer.startFuel + 20 * GameManager.stats.lvlFuel;
        truckContainer.fuelCurrent = truckContainer.fuelMax;

        GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.stats.lvlSpeed;
        GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration *100 + 250 * GameManager.stats.lvlAcceleration;
    }
    /// <summary>
    /// Abandons the current mission with no reward, hides trailers and cubes and resets misId to 0.
    /// </summary>
    public void dissmis()
    {
        foreach (var item in trailers)
        {
            item.SetActive(false);
        }

        for (int i = 0; i < misManager.Length; i++)
        {
            misManager[i].misTaked = false;
        }

        foreach (var item in misCube)
        {
            item.gameObject.SetActive(false);
        }

        truckContainer.misId = 0;
        truckContainer.missionTaked = false;
    }

	/// <summary>
	/// With fuel set to true, starts refuelling if money is at least 1000; otherwise starts repair
	/// if money is at least 1500. iPressed lets only one of them start at a time.
	/// </summary>
	public void ReSpawn(bool fuel)
	{
		if (fuel)
		{
            if (!iPressed && GameManager.money >= 1000 )
            {
                isRefuels = true;
                iPressed = true;
            }
        }
        else
		{
            if (!iPressed && GameManager.money >= 1500)
            {
                isRepair = true;
                iPressed = true;
            }
		}
	}
    public void Upgrade(int i)
    {
        // Choices 1 to 4 upgrade health, fuel, speed and acceleration. Each costs 500 + 500 × the
        // current level, so level 3 costs 2000, and the maximum is level 10. Every purchase saves
        // and copies the new level into the matching plp display.
        if (i == 1 && GameManager.money >= 500 + 500 * GameManager.stats.lvlHealth && GameManager.stats.lvlHealth < 10)
        {
            GameManager.money -= 500 + 500 * GameManager.stats.lvlHealth;
            GameManager.stats.lvlHealth += 1;
            truckContainer.maxHealth = truckContainer.startHealth + 20 * GameManager.stats.lvlHealth;
            truckContainer.currentHealth = truckContainer.maxHealth;
            GameManager.SavePlayerPrefs();
            truckContainer.plp[0].lvlSusla = GameManager.stats.lvlHealth;
        }

        if (i == 2 && GameManager.money >= 500 + 500 * GameManager.stats.lvlFuel && GameManager.stats.lvlFuel < 10)
        {
            GameManager.money -= 500 + 500 * GameManager.stats.lvlFuel;
            GameManager.stats.lvlFuel += 1;
            truckContainer.fuelMax = truckContainer.startFuel + 20 * GameManager.stats.lvlFuel;
            truckContainer.fuelCurrent = truckContainer.fuelMax;

            GameManager.SavePlayerPrefs();
            truckContainer.plp[1].lvlSusla = GameManager.stats.lvlFuel;

        }

        if (i == 3 && GameManager.money >= 500 + 500 * GameManager.stats.lvlSpeed && GameManager.stats.lvlSpeed < 10)
        {
            GameManager.money -= 500 + 500 * GameManager.stats.lvlSpeed;
            GameManager.stats.lvlSpeed += 1;
            GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.stats.lvlSpeed;

            GameManager.SavePlayerPrefs();
            truckContainer.plp[2].lvlSusla = GameManager.stats.lvlSpeed;

        }

        if (i == 4 && GameManager.money >= 500 + 500 * GameManager.stats.lvlAcceleration && GameManager.stats.lvlAcceleration < 10)
        {
            GameManager.money -= 500 + 500 * GameManager.stats.lvlAcceleration;
            GameManager.stats.lvlAcceleration += 1;
            GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.stats.lvlAcceleration;

            GameManager.SavePlayerPrefs();
            truckContainer.plp[3].lvlSusla = GameManager.stats.lvlAcceleration;
        }
    }

    public void LightsController()
    {
        foreach (var item in lights)
        {
            item.SetActive(false);
        }
        // Cycles through indices 0, 1 and 2, so lights needs at least three entries.
        lightId +=  1;
        if(lightId > 2)
        {
            lightId = 0;
        }
        lights[lightId].SetActive(true);
    }
    public void MissionSearch(int id)
    {
        GControler.Instance.isNewPoint = false;
        distToCube = 9999999f;
        GControler.Instance.isADS = false;

        // Whenever a cube is closer than the best so far, all cubes are hidden. That cube is shown
        // if it is 10 units or more away; otherwise its neighbour is shown (i+1, or i-1 for the
        // last cube). The loop also enables cargo id on the cube and calls TakeCargo, and since
        // this repeats for every closer cube, MisNumber ends on the nearest one.
        for (int i = 0; i < 12; i++)
        {
            if (Vector3.Distance(transform.position, misCube[i].position) < distToCube)
            {
                distToCube = Vector3.Distance(transform.position, misCube[i].position);

                foreach (var item in misCube)
                {
                    item.gameObject.SetActive(false);
                }
                if (Vector3.Distance(transform.position, misCube[i].position) >= 10)
                {
                    misCube[i].gameObject.SetActive(true);
                }
                else if(i < 11)
                {
                    misCube[i+1].gameObject.SetActive(true);
                }
                else
                {
                    misCube[i-1].gameObject.SetActive(true);
                }

                GControler.Instance.MisNumber = i;

                misCube[i].GetComponent<missionGiverCargo>().cargos[id].SetActive(true);
                truckContainer.misId = id;
                misCube[i].GetComponent<missionGiverCargo>().cargos[id].GetComponent<CargoCheck>().TakeCargo();
            }
        }
    }

    public void MissionSet()
    {
        do
        {
            // Random.Range with int bounds excludes 13, so the destination is a city from 1 to 12,
            // drawn again until it differs from startCity.
            finishCity = UnityEngine.Random.Range(1, 13);
        } while (finishCity == startCity);

        missionGiver(truckContainer.misId, finishCity);

        misCube[finishCity - 1].gameObject.SetActive(true);
    }
}
