using UnityEngine;
using Xunit;

// Engine state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs and a seeded Random, with the example's scenes.</summary>
public abstract class GameTest : System.IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Engine.errors.Clear();
		UnityEngine.Random.InitState(1);
	}

	// No script may have thrown in the test.
	public void Dispose() => Assert.Empty(Engine.errors);

	protected static GControler Gc => GControler.Instance;
	protected static GameObject Truck => Gc.truckChanger[Gc.idTruck];
	protected static TruckManager Tm => Truck.GetComponent<TruckManager>();

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(Program.Step);
	}

	/// <summary>The game as the player finds it after the tutorial: unpaused, the truck out.</summary>
	protected static void Play()
	{
		Scenes.Game();
		Frames(1);
		Gc.PauseUnpause(1);
		Gc.ChangeTruck(false);
		Frames(1);
	}
}
