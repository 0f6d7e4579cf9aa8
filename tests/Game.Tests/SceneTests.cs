/*
 * Runs the menu scene and then the flight scene in the host, and checks that a plane bought and
 * upgraded in the garage carries its fuel into a flight that really moves.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void MenuAndFlightScenesRunThroughTheHost()
	{
		World.Menu();
		Assert.True(Get("btnMainMoreGames").activeInHierarchy);

		// The flight takes the plane that the garage's Play loaded, with its upgraded fuel.
		Globals.playerStats.totalCoins = 1000;
		World.Send("OnFacebookPopupCloseClicked");
		World.Send("OnMainGarageClicked");
		World.Send("OnGaragePlaneFuelClicked");
		World.Send("OnGaragePlayClicked");
		Scenes.Flight();
		// The frames let the plane fly, so the distance and the remaining fuel can be checked.
		Player.Frames(300);

		Assert.Null(GameObject.Find("Menu Manager"));
		Assert.True(Globals.gameStats.flyDistance > 0.5f);
		// 110 is the fuel cap expected after the one fuel upgrade bought with the 1000 coins.
		Assert.Equal(110f, Globals.selectedPlane.maxFuel);
		Assert.True(Globals.selectedPlane.currentFuel > 100f);
	}

	private static GameObject Get(string name)
	{
		return GameObject.Find(name);
	}
}
