/*
 * Checks losing and recovering the truck: the death window on empty fuel or health or in water,
 * the key that restores and turns the truck, paying to recover, rescue and death, paid stations
 * for fuel and repair, and the garage speed meter. Stored FUEL and HEALTH values set the starting
 * state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SurvivalTests : GameTest
{
	[Fact]
	public void NoFuelOrHealthOpensTheDeathWindowAndReplayOrPayingRecovers()
	{
		PlayerPrefs.SetFloat("FUEL", 0);
		PlayerPrefs.SetFloat("HEALTH", 50);
		Play();
		Assert.True(Tm.deathWindow.activeSelf);
		Assert.Equal(0, Time.timeScale);

		var spawner = Object.FindObjectOfType<spawnbotonwp>();
		Truck.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.PressKey(KeyCode.Alpha0);
		Frames(1);
		// Alpha0 turns the truck half round, from 90 to 270, refills fuel and health to 100 and
		// lifts the pause.
		Assert.Equal(270, Truck.transform.eulerAngles.y, 0.01);
		Assert.False(Tm.deathWindow.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal((100f, 100f), (Tm.truckContainer.fuelCurrent, Tm.truckContainer.currentHealth));
		// The spawner's count has to match the cars tagged car that still exist.
		Assert.Equal(GameObject.FindGameObjectsWithTag("car").Length, spawner.currentCountBot);

		Gc.AddMoney(200);
		Tm.truckContainer.currentHealth = 0;
		Frames(1);
		Assert.True(Tm.deathWindow.activeSelf);
		Gc.money_pine();
		// Paying the 200 brings health back to 100 and closes the window.
		Assert.Equal(0, Gc.money);
		Assert.Equal(100, Tm.truckContainer.currentHealth);
		Assert.False(Tm.deathWindow.activeSelf);
	}

	[Fact]
	public void WaterLosesAndRescueOrDeathStartsAgain()
	{
		Play();
		Program.Drive(-60, -60, 40);
		Assert.True(Tm.deathWindow.activeSelf);
		Assert.Equal("lose", GBNHZshow.Instance.asked.Last());

		var spawner = Object.FindObjectOfType<spawnbotonwp>();
		Assert.True(spawner.currentCountBot > 0);
		Gc.Rescue();
		Assert.Equal(0, spawner.currentCountBot);
		// With no saved pose, the default one.
		Assert.Equal(-48.59, Truck.transform.position.y, 0.01);
		Assert.Equal(375.5, Truck.transform.position.z, 0.01);
		Gc.PauseUnpause(1);
		Frames(1);
		// Unpausing after a rescue shows the loading panel and holds back the steering wheel
		// texture until the panel hides, within 20 frames.
		Assert.True(Gc.loading.activeSelf);
		Assert.Null(Truck.GetComponent<RCCCarControllerV2>().steeringWheelTexture);
		Frames(20);
		Assert.False(Gc.loading.activeSelf);
		Assert.Same(Gc.steer, Truck.GetComponent<RCCCarControllerV2>().steeringWheelTexture);

		PlayerPrefs.SetFloat("pos.x", 5);
		Gc.Death();
		// Death clears the stored pose and reloads the game scene.
		Assert.False(PlayerPrefs.HasKey("pos.x"));
		Assert.Equal(Scenes.GameScene, Engine.requestedScene);
	}

	[Fact]
	public void StationsRefuelAndRepairWithAFlashingBarOnlyWhenMoneyAllows()
	{
		PlayerPrefs.SetFloat("FUEL", 40);
		PlayerPrefs.SetFloat("HEALTH", 50);
		PlayerPrefs.SetInt("money", 999);
		Play();
		Program.Drive(-28, 28, 40);
		Assert.True(Tm.btnRefuels.activeSelf);
		Gc.reSpawn(true);
		Frames(10);
		// 999 is too little to refuel, so fuel stays at 40; one more coin is enough.
		Assert.Equal(40, Tm.truckContainer.fuelCurrent);

		Gc.AddMoney(1);
		Gc.reSpawn(true);
		Frames(2);
		Assert.True(Tm.imageConteiner.fuelBar.GetComponent<flashBar>().needFlash);
		Frames(100);
		Assert.True(Tm.truckContainer.fuelCurrent >= 100);
		Assert.False(Tm.btnRefuels.activeSelf);
		// The bar flashes while the tank fills and stops once it is full and the button is gone.
		Assert.False(Tm.imageConteiner.fuelBar.GetComponent<flashBar>().needFlash);

		Program.Drive(28, -28, 40);
		Assert.True(Tm.btnRepair.activeSelf);
		Gc.reSpawn(false);
		Frames(10);
		Assert.Equal(50, Tm.truckContainer.currentHealth);
		Gc.AddMoney(500);
		Gc.reSpawn(false);
		Frames(60);
		Assert.True(Tm.truckContainer.currentHealth >= 100);
		Assert.False(Tm.btnRepair.activeSelf);
	}

	[Fact]
	public void TheGarageMeterFillsAtSixtyOneOrMoreAndEmptiesBelow()
	{
		Play();
		Program.Drive(-10, 38, 70);
		Assert.True(Tm.stopSignal.activeSelf);
		Assert.True(Tm.fineFulles.fillAmount > 0);
		Assert.True(Tm.stopSignal.GetComponent<flashBar>().needFlash);
		Frames(2);
		// Two frames later the meter is empty and the flashing has stopped.
		Assert.Equal(0, Tm.fineFulles.fillAmount);
		Assert.False(Tm.stopSignal.GetComponent<flashBar>().needFlash);
	}
}
