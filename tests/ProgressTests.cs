/*
 * Checks saved progress: paid stat upgrades and their effects, buying trucks in shop order, what
 * survives a scene restart, and that the truck drawn at start is an owned one. Money and levels go
 * into PlayerPrefs before Play, because the scene reads them when it starts.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void UpgradesCostMoreEachLevelStopAtTenAndNeedTheMoney()
	{
		PlayerPrefs.SetInt("money", 2600);
		Play();
		var car = Truck.GetComponent<RCCCarControllerV2>();
		float speed = car.maxspeed, torque = car.engineTorque;
		Gc.upgStats(1);
		Gc.upgStats(2);
		Gc.upgStats(3);
		Gc.upgStats(4);
		Frames(1);
		// Four first levels cost 2000 in all; the figures fit a price of 500 times the new level,
		// so level 2 at 1000 is beyond the 600 left and level 4 takes all 2000.
		Assert.Equal(600, Gc.money);
		Assert.Equal((120, 120f, 120), (Tm.truckContainer.maxHealth, Tm.truckContainer.currentHealth, Tm.truckContainer.fuelMax));
		Assert.Equal((speed + 5, torque + 250), (car.maxspeed, car.engineTorque));
		Assert.Equal("pipOn", Gc.ac.upgradeI[0].sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("lvlHealth"));

		Gc.upgStats(1);
		Assert.Equal(1, Gc.stats.lvlHealth);
		Gc.AddMoney(1400);
		Gc.stats.lvlFuel = 3;
		Gc.upgStats(2);
		Assert.Equal((4, 0), (Gc.stats.lvlFuel, Gc.money));
		Gc.AddMoney(100000);
		Gc.stats.lvlSpeed = 10;
		Gc.upgStats(3);
		// At level 10 the upgrade neither raises the level nor takes money.
		Assert.Equal(10, Gc.stats.lvlSpeed);
		Assert.Equal(100000, Gc.money);
	}

	[Fact]
	public void TheShopSellsTrucksInOrderAndTheBoughtOneIsDriven()
	{
		PlayerPrefs.SetInt("money", 20000);
		Play();
		Assert.Equal(0, Gc.idTruck);
		Gc.trShop.ShowTruck(-1);
		// Stepping back from truck 0 wraps to the last of the three, and truck 2 cannot be bought
		// before truck 1, so the money stays.
		Assert.Equal(2, Gc.trShop.i);
		Gc.buyCar();
		Assert.Equal(20000, Gc.money);

		Gc.trShop.ShowTruck(-1);
		Gc.buyCar();
		Gc.trShop.ShowTruck(1);
		Gc.buyCar();
		Frames(1);
		Assert.Equal(0, Gc.money);
		Assert.Equal(2, Gc.boughtTruck);
		Assert.Equal(2, Gc.idTruck);
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(Gc.truckChanger, t => t.activeSelf));
		Assert.Equal(1, PlayerPrefs.GetInt("Owned2"));
		Assert.Equal(0, Gc.trShop.truckShop[2].Price);
	}

	[Fact]
	public void ProgressSurvivesARestartUntilANewGame()
	{
		PlayerPrefs.SetInt("money", 3000);
		Play();
		Gc.upgStats(3);
		Gc.upgStats(4);
		UnityEngine.Random.InitState(1);
		Scenes.Game();
		Frames(1);
		// After the restart the levels, the 1000 spent on two upgrades and the tutorial flag are
		// all still there.
		Assert.Equal((1, 1, 2000, 1), (Gc.stats.lvlSpeed, Gc.stats.lvlAcceleration, Gc.money, Gc.tutorNeed));
		Gc.ChangeTruck(false);
		Assert.Equal(Tm.truckContainer.startSpeed + 5, Truck.GetComponent<RCCCarControllerV2>().maxspeed);

		Gc.SaveTutor();
		Assert.Equal(1, PlayerPrefs.GetInt("tutorNeed"));
		Assert.False(PlayerPrefs.HasKey("lvlSpeed"));
		Gc.MenuAdsTrigger();
		Assert.Equal(1, PlayerPrefs.GetInt("FromGameToMenu"));
		Gc.LoadMenu();
		Assert.Equal(0, Engine.requestedScene);
		Gc.loadGame();
		// Starting a new game drops the tutorial flag and requests the game scene.
		Assert.False(PlayerPrefs.HasKey("tutorNeed"));
		Assert.Equal(Scenes.GameScene, Engine.requestedScene);
	}

	[Fact]
	public void TheChanceTablePicksOnlyOwnedTrucks()
	{
		var picked = new System.Collections.Generic.SortedSet<int>();
		for (int seed = 0; seed < 12; seed++)
		{
			PlayerPrefs.DeleteAll();
			UnityEngine.Random.InitState(seed);
			Scenes.Game();
			Frames(1);
			picked.Add(Gc.idTruck);
			Assert.False(Gc.truckDummyes[Gc.idTruck].activeSelf || Gc.truckDummyes[2].activeSelf);
		}
		// Twelve seeds on an empty save draw only trucks 0 and 1, not the unowned truck 2.
		Assert.Equal(new[] { 0, 1 }, picked);
	}
}
