/*
 * Checks the world around the truck: control modes, low gear, pause, lights, camera, traffic that
 * follows and leaves its waypoints, a walking pedestrian, the day-night cycle, waypoint editing
 * and drawing, and the cloud screen that reads a CSV from a folder. Several tests start the scene
 * without Play, so the tutorial pause lasts until PauseUnpause(1).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
	[Fact]
	public void ControlsSteeringLowGearPauseLightsCameraAndACrashCuttingThePedals()
	{
		Play();
		var car = Truck.GetComponent<RCCCarControllerV2>();
		Gc.ChangeControl(1);
		// Mode 1 steers by accelerometer, 2 by the on-screen wheel and 3 by neither.
		Assert.Equal((true, false), (car.useAccelerometerForSteer, car.steeringWheelControl));
		Gc.ChangeControl(2);
		Assert.Equal((false, true), (car.useAccelerometerForSteer, car.steeringWheelControl));
		Gc.ChangeControl(3);
		Assert.Equal((false, false), (car.useAccelerometerForSteer, car.steeringWheelControl));

		float torque = car.engineTorque, speed = car.maxspeed;
		Gc.Low();
		Assert.Equal((torque + 3000, 15f, 800f), (car.engineTorque, car.maxspeed, Truck.GetComponent<Rigidbody>().mass));
		Gc.Low();
		// Low toggles: the first call adds 3000 torque, caps speed at 15 and sets mass 800; the
		// second restores torque and speed and sets mass 1500.
		Assert.Equal((torque, speed, 1500f), (car.engineTorque, car.maxspeed, Truck.GetComponent<Rigidbody>().mass));

		Gc.PauseUnpause(0);
		Assert.Null(car.steeringWheelTexture);
		Gc.PauseUnpause(1);
		Assert.Same(Gc.steer, car.steeringWheelTexture);

		Gc.lightChanger();
		Assert.Equal(new[] { false, true, false }, Tm.lights.Select(l => l.activeSelf));
		Gc.trCam.GetComponent<camChanger>().CamChange();
		Frames(1);
		Assert.Equal(6, Gc.trCam.transform.position.y - Truck.transform.position.y, 0.01);

		var gas = Tm.gas.GetComponent<RCCUIController>();
		gas.input = 1;
		GameObject.FindGameObjectsWithTag("car")[0].transform.position = Truck.transform.position + new Vector3(0, 0, 6);
		Program.Drive(0, 12, 72);
		// With a car placed 6 ahead, the crash cuts the held gas from 1 to 0.9.
		Assert.Equal(0.9, gas.input, 0.01);
	}

	[Fact]
	public void TrafficFollowsTheWaypointsAndFarCarsAreRemovedAndUncounted()
	{
		Scenes.Game();
		Frames(5);
		var spawner = Object.FindObjectOfType<spawnbotonwp>();
		GameObject[] cars = GameObject.FindGameObjectsWithTag("car");
		Assert.Equal((3, 3), (cars.Length, spawner.currentCountBot));
		Car bot = cars[0].GetComponent<Car>();
		Transform next = bot.currentWP;
		// A bot heads for the first successor of the waypoint it left.
		Assert.Same(bot.pustWP.GetComponent<WP>().next_wps[0], next);

		Gc.PauseUnpause(1);
		Frames(60);
		Assert.Same(next, bot.pustWP);
		spawner.maxDistanse = 1;
		Frames(60);
		// A destroyed bot compares equal to null, and the spawner's count drops with it.
		Assert.True(bot == null);
		Assert.Equal(GameObject.FindGameObjectsWithTag("car").Length, spawner.currentCountBot);
	}

	[Fact]
	public void APedestrianStartsAtTheNearestWaypointAndWalksOn()
	{
		Scenes.Game();
		Frames(1);
		Gc.PauseUnpause(1);
		var walker = Object.FindObjectOfType<AI>();
		Assert.Equal("Node0", walker.curNode.name);
		Frames(100);
		Assert.Equal(("Node0", "Node1"), (walker.preNode.name, walker.curNode.name));
	}

	[Fact]
	public void SkyFogAndSunFollowTheClockAndTurnAtBothEnds()
	{
		Scenes.Game();
		Frames(1);
		Gc.PauseUnpause(1);
		var sky = Object.FindObjectOfType<DayNight>();
		var sun = sky.GetComponent<Light>();
		// The asserted values fit a linear swing of 720 between the ends, clamped there: 360 after
		// full day gives half, and 72 after full night gives a tenth.
		Engine.Frame(800);
		Assert.Equal(1, sun.intensity);
		Assert.Equal(sky.dayCol.b, RenderSettings.fogColor.b, 0.001);
		Engine.Frame(360);
		Assert.Equal(0.5, sun.intensity, 0.001);
		Assert.Equal((sky.dayCol.b + sky.nightCol.b) / 2, sky.skyBox.colors["_Tint"].b, 0.001);
		Engine.Frame(800);
		Assert.Equal(0, sun.intensity);
		Engine.Frame(72);
		Assert.Equal(0.1, sun.intensity, 0.001);
	}

	[Fact]
	public void CreateCubeExtendsTheChainAndWaypointsDrawRaisedLines()
	{
		Scenes.Game();
		Frames(1);
		GameObject node = GameObject.Find("Node0");
		node.GetComponent<CreateCubes>().CreateCube();
		Transform added = node.GetComponent<WP>().next_wps[0];
		Assert.Equal(("Node", "Road"), (added.gameObject.name, added.parent.gameObject.name));
		Assert.Equal(node.transform.position.x, added.position.x);
		Frames(1);
		var lines = Debug.lines.Where(l => l.color.Equals(Color.magenta)).ToList();
		// One CreateCube call leaves eight magenta lines after a frame, each drawn at height 0.2.
		Assert.Equal(8, lines.Count);
		Assert.All(lines, l => Assert.Equal(0.2, l.from.y, 0.001));
	}

	[Fact]
	public void TheCloudScreenListsTheBooksCharactersOrSaysItCannot()
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// The variable points the cloud screen at a folder that does not exist yet, so the first
		// load fails.
		System.Environment.SetEnvironmentVariable("GBNCLOUD_DIR", folder);
		Scenes.Cloud("heroes");
		Frames(1);
		Text characters = GameObject.Find("charText").GetComponent<Text>();
		Assert.Equal("Не удалось подключиться к облаку", characters.text);
		Assert.Null(GameObject.Find("loadingPanel"));

		Directory.CreateDirectory(Path.Combine(folder, "heroes"));
		File.WriteAllText(Path.Combine(folder, "heroes", "characters.csv"), "name,age,health\nAnna,27,60\n");
		Object.FindObjectOfType<TestAds>().UpdateData();
		// Each CSV row becomes its index, the name, the age in brackets and the health wrapped in
		// a red colour tag.
		Assert.Equal("0 - Anna (27) <color=red>60</color>\n", characters.text);
		Object.FindObjectOfType<TestAds>().Restart();
		Assert.Equal(0, Engine.requestedScene);
	}
}
