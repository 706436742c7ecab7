/*
 * Tests for three mini-games. The first is a catch game where spawned fruit is caught by the
 * player and fills an energy bar. The second is a smell maze where a bear and a gorilla move by
 * arrow handlers over a blueprint texture with a white wall. The third is a one-animal maze driven
 * by screen taps on Book's arrows. Each test builds its scene, runs Host time, and checks win and
 * lose screens, labels, sprite names and sounds.
 */
using UnityEngine;
using Xunit;

public class CatchTests : World
{
	GAMEMANAGER_2 game;
	GameObject win, lose, fruits, player, spawner, target;
	EnergyBar bar;

	/// <summary>
	/// Builds the catch scene: inactive win and lose screens, a fruit container, a player tagged
	/// Player with a wide 1 x 0.2 collider, an energy bar, a paused eat animation, and the game
	/// manager. The inactive fruit template goes to ObjSpawners, which spawns one fruit every
	/// interval to interval + 0.1 s at one of the points, scaled 0.5 to 1.5, under fruits. bad
	/// marks every fruit as bad.
	/// </summary>
	void Catch(bool bad, float interval, params GameObject[] points)
	{
		win = Go("win", active: false); lose = Go("lose", active: false); fruits = Go("fruits"); player = Go("player", tag: "Player");
		bar = Add<EnergyBar>(Go("bar"));
		Add<EnergyBarToolkit.FilledRenderer3D>(bar.gameObject);
		target = Go("target");
		Sprite(target, "eat0", "eat1", "eat2");
		Add<UISpriteAnimation>(target, a => { a.loop = false; a.Pause(); });
		game = Add<GAMEMANAGER_2>(Go("GameManager", tag: "GameManager"), m =>
		{
			m.foodToEatBar = bar; m.LBLFoodLeft = Add<UILabel>(Go("label")); m.winScreen = win; m.loseScreen = lose;
			m.goodFoodSound = Sound(Go("good")); m.badFoodSound = Sound(Go("bad")); m.glassCracked = Sound(Go("crack"));
			m.glassCrackedTex = new Texture2D(1, 1);
		});
		Add<BoxCollider2D>(player, c => c.size = new Vector2(1f, 0.2f));
		GameObject fruit = Go("fruit", active: false);
		Add<BoxCollider2D>(fruit, c => c.size = new Vector2(0.1f, 0.1f));
		Add<Rigidbody2D>(fruit);
		Add<collectFruit>(fruit, c => { c.game = game; c.target = target; c.badFruit = bad; });
		spawner = Go("ObjectSpawner");
		Add<ObjSpawners>(spawner, s =>
		{
			s.spawnPoints = points; s.objectsToSpawn = new[] { fruit }; s.numberToSpawn = 1; s.parentToSpanOBJ = fruits.transform;
			s.spawnIntervalMin = interval; s.spawnIntervalMax = interval + 0.1f; s.scaleMin = 0.5f; s.scaleMax = 1.5f;
		});
	}

	[Fact]
	public void TenCaughtFruitsWin()
	{
		// Spawn points sit at x 0 and 3, and a spawned fruit must appear at one of those x values.
		Catch(false, 0.3f, Go("p1", 0, 1), Go("p2", 3, 1));
		// By 0.45 s the first fruit has spawned under fruits, with a random scale in range and at
		// a spawn point's x.
		Host.Run(0.45f);
		Transform first = fruits.GetComponentInChildren<collectFruit>().transform;
		Assert.InRange(first.localScale.x, 0.5f, 1.5f);
		Assert.Contains(first.position.x, new[] { 0f, 3f });
		// 12 s later the label reads 0, starting from the 10 seen in the bad-fruit test. The win
		// screen is on, spawner and manager are off, the target shows its last eat frame, and
		// every fruit left is above y = -2.2.
		Host.Run(12f);
		Assert.Equal("0", game.LBLFoodLeft.text);
		Assert.True(win.activeSelf);
		Assert.False(spawner.activeSelf);
		Assert.False(game.gameObject.activeSelf);
		Assert.Equal("eat2", target.GetComponent<UISprite>().spriteName);
		Assert.All(fruits.GetComponentsInChildren<collectFruit>(), f => Assert.True(f.transform.position.y > -2.2f));
	}

	[Fact]
	public void BadFruitAndTimeFillTheBarAndPast97Loses()
	{
		Catch(true, 2f, Go("p1", 0, 1));
		// By 2.6 s the bar reads 2 + 5, the label is unchanged at 10 because a bad fruit does not
		// count, and the bad sound plays.
		Host.Run(2.6f);
		Assert.Equal(2 + 5, bar.valueCurrent);
		Assert.Equal("10", game.LBLFoodLeft.text);
		Assert.True(Host.Playing("bad"));
		// Set to 93, the bar passes 97 within 2 s. Lose shows, the crack sound plays, the bar's
		// first foreground texture becomes glassCrackedTex, and player, spawner and manager are
		// off.
		bar.SetValueCurrent(93);
		Host.Run(2f);
		Assert.True(lose.activeSelf);
		Assert.True(Host.Playing("crack"));
		Assert.Same(game.glassCrackedTex, bar.GetComponent<EnergyBarToolkit.FilledRenderer3D>().texturesForeground[0].texture);
		Assert.False(player.activeSelf || spawner.activeSelf || game.gameObject.activeSelf);
	}
}

public class SmellMazeTests : World
{
	GAMEMANAGER_3 game;
	GameObject bear, gorilla, win, lose;
	GameObject[] smells = new GameObject[9];

	/// <summary>
	/// Creates a named object at (x, y) with a BoxCollider 0.1 by 0.1 wide and one unit deep.
	/// </summary>
	static GameObject Box(string name, float x, float y)
	{
		GameObject g = Go(name, x, y);
		Add<BoxCollider>(g, c => c.size = new Vector3(0.1f, 0.1f, 1f));
		return g;
	}

	// Smells go where given, in order from Smell1, the rest far away; white wall from x = 0.5.
	public SmellMazeTests()
	{
		bear = Box("Bear", 0, 0); gorilla = Box("Gorilla", -0.3f, 0); win = Go("win", active: false); lose = Go("lose", active: false);
		// Columns 820 to 1279 are white. Column 820 matches x = 0.5 by Camera.ToWorld's mapping:
		// (820 - 640) / 360 = 0.5.
		Texture2D plan = new Texture2D(1280, 800);
		for (int x = 820; x < 1280; x++)
			for (int y = 0; y < 800; y++) plan.SetPixel(x, y, new Color(1, 1, 1));
		// Each smell starts at (5, 5) under its cover sprite, P8_smell_cover, until a test moves
		// it near the animals.
		for (int i = 0; i < 9; i++) Sprite(smells[i] = Box("Smell" + (i + 1), 5, 5), "P8_smell_cover");
		game = Add<GAMEMANAGER_3>(Go("GameManager", tag: "GameManager"), m =>
		{
			m.Blueprint = Go("plan"); Add<UITexture>(m.Blueprint, t => t.mainTexture = plan);
			m.Bear = bear; m.Gorilla = gorilla; m.winScreen = win; m.loseScreen = lose; m.TimeFiller = Go("bar");
			m.smellFlip = new AudioClip("flip", 1); m.badSmell = new AudioClip("badSmell", 1); m.ticking = Sound(Go("ticking"), 20);
			m.ButtonR = Go("R"); m.ButtonL = Go("L"); m.ButtonU = Go("U"); m.ButtonD = Go("D");
			m.Smell1 = smells[0]; m.Smell2 = smells[1]; m.Smell3 = smells[2]; m.Smell4 = smells[3]; m.Smell5 = smells[4];
			m.Smell6 = smells[5]; m.Smell7 = smells[6]; m.Smell8 = smells[7]; m.Smell9 = smells[8];
		});
		// The game changes these buttons' sprites, for example to P8_arrow_right or
		// P8_arrow_right_container, so each needs a UISprite and a UIButton.
		foreach (GameObject b in new[] { game.ButtonR, game.ButtonL, game.ButtonU, game.ButtonD }) { Add<UISprite>(b); Add<UIButton>(b); }
		// One frame lets the game manager start before any test presses an arrow.
		Host.Frame();
	}

	/// <summary>
	/// Calls the game's arrow handler directly rather than tapping, then lets 0.3 s pass for each
	/// move.
	/// </summary>
	void Press(System.Action arrow, int times = 1)
	{
		for (int i = 0; i < times; i++) { arrow(); Host.Run(0.3f); }
	}

	[Fact]
	public void FindingSmell4Wins()
	{
		// Three right presses bring the bear to Smell4 at x 0.3. It uncovers to its good va sprite
		// and wins.
		smells[3].transform.position = new Vector3(0.3f, 0, 0);
		Press(game.OnMouseDownButtonR, 3);
		Assert.Equal("P8_smell_good_va", smells[3].GetComponent<UISprite>().spriteName);
		Assert.True(win.activeSelf);
		Assert.False(game.gameObject.activeSelf);
	}

	[Fact]
	public void LeadKeepsOffWhiteTheOtherFollowsAndAReversalSwitchesTheLead()
	{
		// Bear leads to the right but stops between 0.45 and 0.5, short of the white wall at 0.5.
		// Gorilla follows 0.3 behind, and the right arrow shows its active sprite.
		Press(game.OnMouseDownButtonR, 6);
		Assert.InRange(bear.transform.position.x, 0.45f, 0.5f);
		Assert.Equal(bear.transform.position.x - 0.3f, gorilla.transform.position.x, 3);
		Assert.Equal("P8_arrow_right", game.ButtonR.GetComponent<UISprite>().spriteName);
		// One left press reverses the pair. Gorilla now leads, moving left by more than 0.05, bear
		// trails 0.3 to its right, and the right arrow returns to its container sprite.
		float x = gorilla.transform.position.x;
		Press(game.OnMouseDownButtonL);
		Assert.True(gorilla.transform.position.x < x - 0.05f);
		Assert.Equal(gorilla.transform.position.x + 0.3f, bear.transform.position.x, 3);
		Assert.Equal("P8_arrow_right_container", game.ButtonR.GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void SmellsShowWhileTouchedBadOnesCostTenSecondsAndTimeRunsOut()
	{
		// Smell1 at 0.1 is met on the first press and shows its rose while touched, and the time
		// filler is still about 1.
		smells[0].transform.position = new Vector3(0.1f, 0, 0);
		smells[2].transform.position = new Vector3(0.3f, 0, 0);
		Press(game.OnMouseDownButtonR);
		Assert.Equal("P8_smell_good_rose", smells[0].GetComponent<UISprite>().spriteName);
		Assert.Equal(1f, game.TimeFiller.transform.localScale.x, 1);
		// On the second press Smell1 is covered again and Smell3 at 0.3 shows bad cheese. The
		// filler has dropped to between 0.87 and 0.885.
		Press(game.OnMouseDownButtonR);
		Assert.Equal("P8_smell_cover", smells[0].GetComponent<UISprite>().spriteName);
		Assert.Equal("P8_smell_bad_bad-cheese", smells[2].GetComponent<UISprite>().spriteName);
		Assert.InRange(game.TimeFiller.transform.localScale.x, 0.87f, 0.885f);
		// After the 0.6 s of presses, ticking starts between 64.6 and 66.1 s. By 80.1 s time has
		// run out: lose shows and ticking has stopped.
		Host.Run(64f);
		Assert.False(game.ticking.isPlaying);
		Host.Run(1.5f);
		Assert.True(game.ticking.isPlaying);
		Host.Run(14f);
		Assert.True(lose.activeSelf);
		Assert.False(game.ticking.isPlaying);
	}
}

public class OneAnimalMazeTests : World
{
	/// <summary>
	/// Taps the screen point over the given arrow, converted from its world position by
	/// Host.ToScreen, instead of aiming the tap at the object, then waits 0.2 s.
	/// </summary>
	void Tap(int arrow) { Host.Tap(Host.ToScreen(Book.Arrows[arrow].transform.position)); Host.Run(0.2f); }

	[Fact]
	public void ArrowTapsMoveTheAnimalAndClickUntilTheEnd()
	{
		// Book.Maze builds the scene, and one frame starts it.
		Book.Maze();
		Host.Frame();
		// Arrow 0 (right) and arrow 2 (up) each move the animal 0.105, to (0.105, 0.105). Each tap
		// clicks, and afterwards the up arrow shows its container sprite.
		Tap(0);
		Tap(2);
		Assert.True(Host.Playing("arrowClick"));
		Assert.Equal(0.105f, Book.Animal.transform.position.x, 2);
		Assert.Equal(0.105f, Book.Animal.transform.position.y, 2);
		Assert.Equal("P8_arrow_up_container", Book.Arrows[2].GetComponent<UISprite>().spriteName);
		// Arrows 1 and 3 undo those moves, returning the animal to (0, 0).
		Tap(1);
		Tap(3);
		Assert.Equal(0f, Book.Animal.transform.position.x, 2);
		Assert.Equal(0f, Book.Animal.transform.position.y, 2);
		// After 90 s lose shows. A further tap plays no click, and the right arrow stays on its
		// container sprite.
		Host.Run(90f);
		Assert.True(Book.Lose.activeSelf);
		Tap(0);
		Assert.False(Host.Playing("arrowClick"));
		Assert.Equal("P8_arrow_right_container", Book.Arrows[0].GetComponent<UISprite>().spriteName);
	}
}
