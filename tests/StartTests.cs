/*
 * Checks the scene start with a save that owns and selects truck 2: the truck and the levels are
 * loaded, the tutorial pauses the game with the truck hidden, and ChangeTruck brings the truck
 * out.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartPicksTheTruckLoadsTheSaveAndPausesOnTheTutorialUntilChangeTruck()
	{
		PlayerPrefs.SetInt("NewTruck", 2);
		PlayerPrefs.SetInt("Owned2", 1);
		PlayerPrefs.SetInt("lvlHealth", 2);
		Scenes.Game();
		Frames(1);

		Assert.NotNull(Map.Instance);
		Assert.Equal(2, Gc.idTruck);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(Gc.truckDummyes, d => d.activeSelf));
		Assert.Equal(2, Gc.stats.lvlHealth);
		Assert.True(Gc.tutor.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Truck.activeSelf);

		Gc.PauseUnpause(1);
		Gc.ChangeTruck(false);
		Frames(1);
		Assert.True(Truck.activeInHierarchy);
		Assert.Same(Truck.transform, Gc.trCam.playerCar);
		Assert.Equal(140, Tm.truckContainer.maxHealth);
	}
}
