using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void MenuAndFlightScenesRunThroughTheHost()
	{
		World.Menu();
		Assert.True(Get("btnMainMoreGames").activeInHierarchy);

		Scenes.Flight();
		Player.Frames(300);

		Assert.Null(GameObject.Find("Menu Manager"));
		Assert.True(Globals.gameStats.flyDistance > 0.5f);
	}

	private static GameObject Get(string name)
	{
		return GameObject.Find(name);
	}
}
