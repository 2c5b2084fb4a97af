/*
 * Checks the heads-up display: the minimap's scrolling and marker placement, level pips, flashing
 * bars, the damage fader, the mission-failed banner and test widgets kept hidden. Each test starts
 * with Play, advances whole frames and then reads the widgets' fields.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
	/// <summary>
	/// Widens to Vector3 to borrow its magnitude, since the Vector2 here has none.
	/// </summary>
	static float Length(Vector2 v) => ((Vector3)v).magnitude;

	[Fact]
	public void TheMinimapScrollsUnderThePlayerAndPinsFarMarkersToTheRim()
	{
		Play();
		Program.Drive(30, 20, 40);
		Map map = Map.Instance;
		// The background sits at minus half the truck's x and z: after Drive(30, 20, 40) it is at
		// (-15, -10), so the map scrolls under the player.
		Assert.Equal(-15, map.BackGround.anchoredPosition.x, 0.01);
		Assert.Equal(-10, map.BackGround.anchoredPosition.y, 0.01);
		Assert.Equal(40, map.objectsOnTheMap[0].MapTr.anchoredPosition.x, 0.01);
		// Background plus marker gives the marker's offset from the player; a far marker's offset
		// is 80 long, the rim it is pinned to.
		Assert.Equal(80, Length(map.BackGround.anchoredPosition + map.objectsOnTheMap[11].MapTr.anchoredPosition), 0.01);

		var thing = new GameObject("Thing");
		thing.transform.position = new Vector3(10, 0, 30);
		var sprite = new Sprite();
		map.AddNew(thing, sprite);
		Frames(1);
		Map.ObjectOnTheMap added = map.objectsOnTheMap.Last();
		Assert.Same(sprite, added.MapGO.GetComponent<Image>().sprite);
		// A thing at world z 30 lands at map y 15, the same half scale.
		Assert.Equal(15, added.MapTr.anchoredPosition.y, 0.01);
		map.Remove(thing);
		Frames(1);
		Assert.DoesNotContain(added, map.objectsOnTheMap);
		// Removal destroys the marker's object, and a destroyed object compares equal to null.
		Assert.True(added.MapGO == null);
	}

	[Fact]
	public void PipsShowLevelsOnThenOffUpToTheMaximumAndHideTheRest()
	{
		Play();
		Gc.hp.maxLvl = 5;
		Gc.hp.lvlSusla = 3;
		Frames(1);
		// Eight pips with a maximum of 5 and level 3: three on, two off, and the last three get no
		// sprite and zero alpha.
		Assert.Equal(new[] { "pipOn", "pipOn", "pipOn", "pipOff", "pipOff", null, null, null }, Gc.hp.upgradeI.Select(i => i.sprite?.name));
		Assert.Equal(new[] { 1f, 1, 1, 1, 1, 0, 0, 0 }, Gc.hp.upgradeI.Select(i => i.color.a));
	}

	[Fact]
	public void FlashesFadesBannersAndHiddenTestParts()
	{
		Play();
		Image bar = Tm.imageConteiner.fuelBar;
		Color start = bar.color;
		bar.GetComponent<flashBar>().needFlash = true;
		Frames(3);
		Assert.NotEqual(start, bar.color);
		bar.GetComponent<flashBar>().needFlash = false;
		Frames(1);
		Assert.Equal(start, bar.color);

		Image red = Object.FindObjectOfType<fader>().GetComponent<Image>();
		red.GetComponent<fader>().damageShow();
		Frames(11);
		Assert.Equal(0, red.color.a, 0.001);

		// The banner shows, rises away after two seconds, and shows again at the next failure.
		Gc.missionFaild();
		Frames(1);
		Assert.True(Gc.mf.gameObject.activeSelf);
		Frames(60);
		Assert.False(Gc.mf.gameObject.activeSelf);
		Gc.missionFaild();
		Frames(1);
		Assert.True(Gc.mf.gameObject.activeSelf);
		Assert.Equal("lose", GBNHZshow.Instance.asked.Last());

		GameObject hidden = GameObject.Find("hideButton");
		Assert.False(hidden.GetComponent<Image>().enabled || hidden.GetComponent<Button>().enabled);
		Assert.Null(GameObject.Find("testPanel"));
	}
}
