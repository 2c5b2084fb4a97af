using UnityEngine;

/// <summary>
/// Traffic spawner. While fewer than maxCountBot bots are alive, puts one from botPrefab on a random
/// waypoint; Car removes bots farther than maxDistanse from car and uncounts them.
/// </summary>
public class spawnbotonwp : MonoBehaviour {
	public GameObject car;
	public GameObject botPrefab;
	public float maxDistanse;
	public int maxCountBot;
	public int currentCountBot;

	void Update () {
		if (currentCountBot >= maxCountBot) {
			return;
		}
		GameObject[] wps = GameObject.FindGameObjectsWithTag("WP");
		GameObject wp = wps[Random.Range(0, wps.Length)];
		GameObject bot = Instantiate(botPrefab, wp.transform.position, wp.transform.rotation);
		bot.tag = "car";
		Car botCar = bot.GetComponent<Car>();
		botCar.spawner = this;
		botCar.pustWP = wp.transform;
		botCar.currentWP = wp.GetComponent<WP>().next_wps[0];
		currentCountBot++;
	}
}
