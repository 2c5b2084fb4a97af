/*
 * Checks how a truck's mission is chosen, shown, paid and ended: the search near a city, the
 * random finish city, payment on arrival, the 3D and on-screen arrows toward the goal, and
 * dismissal. Cities are numbered from 1, so city n's marker is misCube[n - 1].
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	[Fact]
	public void MissionSearchTakesTheNearestCitysCargoAndACargoMetWhileDrivingTakesItsOwn()
	{
		// Seed 2 fixes the random picks that the later asserts rely on.
		UnityEngine.Random.InitState(2);
		Play();
		Gc.missionSearch(2);
		Frames(1);
		Assert.Equal(1, Tm.startCity);
		Assert.Equal("Cargo: Cars", Tm.textConteiner.missionText.text);
		Assert.True(Tm.misCube[Tm.finishCity - 1].gameObject.activeSelf);
		Assert.True(Gc.missionArrow[Gc.idTruck].activeSelf);

		// At city 1 the search shows city 2, whose gate pays nothing and whose cargo is taken on the way in.
		Program.Drive(80, 0, 40);
		int money = Gc.money;
		Gc.missionSearch(0);
		Assert.NotEqual(2, Tm.finishCity);
		Program.Drive(86.6f, 50, 40);
		Assert.Equal(2, Tm.startCity);
		Assert.Equal(money, Gc.money);
	}

	[Fact]
	public void MissionSetNeverChoosesTheStartCity()
	{
		Play();
		Tm.startCity = 5;
		// Three hundred draws are enough to reach every city; with start city 5 the finishes are
		// exactly 1 to 12 without 5.
		var finishes = Enumerable.Range(0, 300).Select(_ => { Tm.MissionSet(); return Tm.finishCity; }).Distinct().OrderBy(c => c);
		Assert.Equal(Enumerable.Range(1, 12).Where(c => c != 5), finishes);
	}

	[Fact]
	public void ReachingTheDestinationPaysSavesAndPausesOnTheWinPanel()
	{
		Play();
		int money = Gc.money;
		Vector3 finish = Tm.misCube[Tm.finishCity - 1].position;
		Program.Drive(finish.x, finish.z, 40);

		// Arrival pays 1000 and 50 experience, stores MissionTaked as 0 and stops time for the win
		// panel.
		Assert.Equal(money + 1000, Gc.money);
		Assert.Equal(50, Tm.truckContainer.xpCurrent);
		Assert.Equal("MISSION COMPLETE", Gc.failText.text);
		Assert.True(Gc.winPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("MissionTaked"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorNeed"));
		Assert.Equal("win", GBNHZshow.Instance.asked.Last());
	}

	[Fact]
	public void BothArrowsPointAtTheDestination()
	{
		Play();
		Frames(2);
		Vector3 way = Tm.misCube[Tm.finishCity - 1].position - Truck.transform.position;
		Vector3 ahead = Truck.transform.forward;
		// The 3D arrow's yaw is a compass angle from +z toward +x, hence Atan2(x, z), folded into
		// 0 to 360.
		Assert.Equal(Mathf.Repeat(Mathf.Atan2(way.x, way.z) * Mathf.Rad2Deg, 360), Gc.missionArrow[Gc.idTruck].transform.eulerAngles.y, 0.5);
		// The 2D arrow measures from +x toward +z instead, takes the signed turn from the truck's
		// heading to the goal and adds 90, so a goal dead ahead gives 90.
		float onScreen = Mathf.Repeat(Mathf.DeltaAngle(Mathf.Atan2(ahead.z, ahead.x) * Mathf.Rad2Deg, Mathf.Atan2(way.z, way.x) * Mathf.Rad2Deg) + 90, 360);
		Assert.Equal(onScreen, Object.FindObjectOfType<Arrow2D>().transform.localEulerAngles.z, 0.5);
	}

	[Fact]
	public void DismisEndsTheActiveTrucksMission()
	{
		Play();
		Assert.True(Tm.truckContainer.missionTaked);
		Gc.dismis();
		Frames(1);
		Assert.False(Tm.truckContainer.missionTaked);
		Assert.All(Tm.misCube, c => Assert.False(c.gameObject.activeSelf));
		Assert.False(Tm.trailers[0].activeSelf);
		Assert.True(Tm.imageConteiner.btnMiss.interactable);
	}
}
