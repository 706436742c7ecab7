/*
 * Runs GAMEMANAGER_7's hide-and-seek with five turtle spots, three lives and a counter label, and
 * the constructor rebuilds the scene for each test. Taps go through Px either to spots at y 0.3 or
 * to the manager's large 4 by 2 collider. An accepted tap drops a success or fail clone of a
 * LocationClick marker under Parent, and the marker's TweenAlpha fades it over 0.5 seconds.
 */
using UnityEngine;
using Xunit;

public class TurtleTests : World
{
	GameObject win, lose, parent;
	GameObject[] spots = new GameObject[5], turtles = new GameObject[5], lives = new GameObject[3];
	Texture active = new Texture();

	public TurtleTests()
	{
		Cam();
		win = Go("win", active: false); lose = Go("lose", active: false); parent = Go("Parent");
		GameObject prefabs = Go("prefabs", active: false);
		for (int i = 0; i < 5; i++)
		{
			// Spots sit at x -1, -0.5, 0, 0.5 and 1, each 0.3 square, so a tap at y 0.35 falls
			// inside one.
			Add<BoxCollider>(spots[i] = Go("spot" + i, 0.5f * i - 1f, 0.3f), c => c.size = new Vector3(0.3f, 0.3f, 1));
			Add<UITexture>(turtles[i] = Go("turtle" + i));
			Add<TweenAlpha>(turtles[i], t => { t.from = 0; t.enabled = false; });
		}
		for (int i = 0; i < 3; i++) Add<UITexture>(lives[i] = Go("life" + i));
		GameObject[] markers = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			markers[i] = Go(i == 0 ? "success" : "fail");
			markers[i].transform.parent = prefabs.transform;
			Add<UITexture>(markers[i]);
			Add<TweenAlpha>(markers[i], t => { t.to = 0; t.duration = 0.5f; });
			Add<LocationClick>(markers[i], l => l.obj = markers[i]);
		}
		GameObject manager = Go("GameManager", tag: "GameManager");
		manager.transform.position = new Vector3(0, 0, -0.5f);
		Add<BoxCollider>(manager, c => c.size = new Vector3(4, 2, 1));
		Add<GAMEMANAGER_7>(manager, m =>
		{
			m.winScreen = win; m.loseScreen = lose; m.TurtleSpot = spots; m.Turtle = turtles; m.Life = lives; m.Parent = parent;
			m.hidingCounterLbl = Go("label"); Add<UILabel>(m.hidingCounterLbl); m.locSuccess = markers[0]; m.locFail = markers[1]; m.lifeActive = active;
		});
		Host.Frame();
	}

	[Fact]
	public void FindingFiveSpotsWins()
	{
		Assert.Equal(0f, turtles[0].GetComponent<UITexture>().alpha);
		Host.Run(1.1f);
		// The first turtle fades from alpha 0 to 1 within the first 1.1 seconds.
		Assert.Equal(1f, turtles[0].GetComponent<UITexture>().alpha);
		for (int i = 0; i < 5; i++)
		{
			Assert.True(spots[i].activeSelf && turtles[i].activeSelf);
			Host.Tap(Px(0.5f * i - 1f, 0.35f));
			Assert.Equal((4 - i).ToString(), GameObject.Find("label").GetComponent<UILabel>().text);
			Assert.Equal(0.35f, parent.GetComponentInChildren<LocationClick>().transform.position.y, 3);
			Host.Run(1.1f);
		}
		Assert.False(spots[3].activeSelf);
		Host.Run(0.2f);
		Assert.True(win.activeSelf);
		Assert.Empty(parent.GetComponentsInChildren<LocationClick>());
	}

	[Fact]
	public void MissesMarkLivesQuickTapsAreIgnoredAndTheThirdMissLoses()
	{
		Host.Tap(Px(1.5f, -0.8f));
		// This spot tap right after a miss is ignored: the counter stays at 5, and only the fail
		// marker exists.
		Host.Tap(Px(-1f, 0.35f));
		Assert.Same(active, lives[0].GetComponent<UITexture>().mainTexture);
		Assert.Equal("5", GameObject.Find("label").GetComponent<UILabel>().text);
		Assert.Equal("fail(Clone)", parent.GetComponentInChildren<LocationClick>().name);
		Host.Run(0.3f);
		Host.Tap(Px(1.5f, -0.8f));
		Host.Run(0.3f);
		Host.Tap(Px(1.5f, -0.8f));
		Assert.Same(active, lives[2].GetComponent<UITexture>().mainTexture);
		// The third miss marks lives[2]; 1.3 seconds later the lose screen shows and every marker
		// is gone.
		Host.Run(1.3f);
		Assert.True(lose.activeSelf);
		Assert.Empty(parent.GetComponentsInChildren<LocationClick>());
	}
}
