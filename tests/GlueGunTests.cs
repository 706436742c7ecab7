/*
 * Exercises GAMEMANAGER_6, which shoots along a flat row, and GAMEMANAGER_6V2, which also compares
 * the animals' scales as depth. Animals builds the shared scene: camera, hidden end screens, hit
 * atlas, two walking animals with colliders, the gun at y -0.8 and the tagged manager. Flat and
 * Deep then add the manager with their own objects. Shoot drags the gun sideways and taps below
 * the target, so each shot passes through the manager's input.
 */
using UnityEngine;
using Xunit;

public class GlueGunTests : World
{
	GameObject win, lose, bear, gorilla, gun, manager;
	UIAtlas hit;

	void Animals(float bearX, float bearY, float gorillaX, float gorillaY)
	{
		Cam();
		win = Go("win", active: false); lose = Go("lose", active: false);
		hit = Add<UIAtlas>(Go("hit"));
		bear = Go("bear", bearX, bearY); gorilla = Go("gorilla", gorillaX, gorillaY);
		foreach (GameObject a in new[] { bear, gorilla }) { Sprite(a, "walk"); Add<UISpriteAnimation>(a); Add<BoxCollider>(a, c => c.size = new Vector3(0.2f, 0.1f, 1)); }
		Add<BoxCollider>(gun = Go("gun", 0, -0.8f), c => c.size = new Vector3(0.2f, 0.2f, 1));
		manager = Go("GameManager", tag: "GameManager");
		Add<BoxCollider>(manager);
	}

	GAMEMANAGER_6 Flat(float bearX, float bearY, float gorillaX, float gorillaY)
	{
		Animals(bearX, bearY, gorillaX, gorillaY);
		GAMEMANAGER_6 m = Add<GAMEMANAGER_6>(manager, g =>
		{
			g.winScreen = win; g.loseScreen = lose; g.Bear = bear; g.Gorilla = gorilla; g.Gun = gun; g.animalHit = hit;
			// The boundary sits at x 1, which is where the gun stops when a shot drags it further
			// right.
			g.boundary = Go("boundary", 1f); Add<BoxCollider>(g.boundary);
			Sprite(g.Glue1 = Go("glue1", active: false), "glue"); Sprite(g.Glue2 = Go("glue2", active: false), "glue");
			g.GlueBullet = Go("bullet", active: false); g.shot = new AudioClip("shot", 1); g.hit = new AudioClip("hit", 1);
		});
		// The bear is sent toward y -1 over 60 seconds; a hit must stop this fall, and letting it
		// run must lose.
		iTween.MoveTo(bear, iTween.Hash("position", new Vector3(bearX, -1f, 0), "time", 60.0));
		Host.Frame();
		return m;
	}

	/// <summary>
	/// The drag starts on the gun's current x at its own height and ends at y 0.3 in three steps;
	/// the tap then fires from x on the gun's row.
	/// </summary>
	void Shoot(float x) { Host.Drag(Px(gun.transform.position.x, -0.8f), Px(x, 0.3f), 3); Host.Tap(Px(x, -0.8f)); }

	[Fact]
	public void GunMovesAlongXAndHittingBothAnimalsWins()
	{
		GAMEMANAGER_6 m = Flat(0.6f, 0.3f, -0.5f, 0.3f);
		Shoot(2f);
		Assert.Equal(1f, gun.transform.position.x, 3);
		Assert.Equal(-0.8f, gun.transform.position.y, 3);
		Shoot(0.6f);
		Assert.True(Host.Playing("hit"));
		Assert.Equal("P20_bear_hit", bear.GetComponent<UISprite>().spriteName);
		Assert.Same(hit, bear.GetComponent<UISprite>().atlas);
		Assert.Equal(bear.GetComponent<UISprite>().depth + 1, m.Glue1.GetComponent<UISprite>().depth);
		Assert.True(m.Glue1.activeSelf);
		float y = bear.transform.position.y;
		Shoot(-0.5f);
		Assert.Equal("P20_gorilla_hit", gorilla.GetComponent<UISprite>().spriteName);
		Assert.True(m.Glue2.activeSelf);
		Host.Run(1.1f);
		Assert.Equal(y, bear.transform.position.y);
		Assert.True(win.activeSelf);
	}

	[Fact]
	public void MissesFlyTheBulletLastChanceAreasAreSafeAndAFallenAnimalLoses()
	{
		// With the bear at (0.45, 0.05) and the gorilla at (-0.8, 0.5), shots at their own x leave
		// both on the walk sprite, so these positions must not count as hits.
		GAMEMANAGER_6 m = Flat(0.45f, 0.05f, -0.8f, 0.5f);
		Shoot(0.45f);
		Assert.True(m.GlueBullet.activeSelf);
		Assert.Equal("walk", bear.GetComponent<UISprite>().spriteName);
		Shoot(-0.8f);
		Assert.Equal("walk", gorilla.GetComponent<UISprite>().spriteName);
		Host.Run(0.5f);
		Assert.False(m.GlueBullet.activeSelf);
		Host.Run(60f);
		Assert.True(lose.activeSelf);
	}

	GAMEMANAGER_6V2 Deep(float bearY, float splashY, GameObject[] prefab)
	{
		Animals(0f, bearY, 0.8f, 0.725f);
		bear.transform.localScale = new Vector3(0.4f, 0.4f, 1);
		gorilla.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		GameObject surroundings = Go("surroundings");
		// The 1/360 scale puts a collider centre of 360 * splashY at world height splashY, and its
		// 200 by 40 size covers about 0.56 by 0.11. Only collider 5 is placed there; the other six
		// sit far off at 2000, about 5.6 in world units.
		surroundings.transform.localScale = new Vector3(1 / 360f, 1 / 360f, 1);
		for (int i = 0; i < 7; i++) Add<BoxCollider>(surroundings, c => { c.center = new Vector3(0, i == 5 ? 360 * splashY : 2000, 0); c.size = new Vector3(200, 40, 1); });
		GameObject splash = Go("splash", 5, 5);
		splash.transform.parent = Go("prefabs", active: false).transform;
		Add<TweenAlpha>(splash, t => t.to = 0);
		Add<RemoveGlue>(splash, r => r.obj = splash);
		Add<SpriteRenderer>(Go("pic")).transform.parent = splash.transform;
		prefab[0] = Go("Parent");
		return Add<GAMEMANAGER_6V2>(manager, g =>
		{
			g.winScreen = win; g.loseScreen = lose; g.Bear = bear; g.Gorilla = gorilla; g.Gun = gun; g.animalHit = hit;
			g.Boundary1 = Go("b1", -1f); g.Boundary2 = Go("b2", 1f); Add<BoxCollider>(g.Boundary1); Add<BoxCollider>(g.Boundary2);
			g.BulletBoundary = Go("line", 0, 1.4f); Add<BoxCollider>(g.BulletBoundary, c => c.size = new Vector3(4, 1, 1));
			g.Glue = Go("glue", 0, -0.5f, active: false); Sprite(g.Glue, ""); Add<BoxCollider>(g.Glue, c => c.size = new Vector3(0.1f, 0.1f, 1));
			foreach (string n in new[] { "BearGlue", "GorillaGlue" })
			{
				GameObject glue = Go(n, active: false);
				for (int i = 0; i < 2; i++) Add<SpriteRenderer>(Go("pic")).transform.parent = glue.transform;
				if (n == "BearGlue") g.BearGlue = glue; else g.GorillaGlue = glue;
			}
			g.Parent = prefab[0]; g.CollisionObj = splash; g.CollisionSpawn = Go("spawn").transform; g.Surroundings = surroundings;
			g.shot = Sound(Go("shot")); g.collision = Sound(Go("collision"));
		});
	}

	[Fact]
	public void DepthShotsHitAnimalsAtTheirOwnDepthAndWin()
	{
		GAMEMANAGER_6V2 m = Deep(1.0f, 5f, new GameObject[1]);
		Host.Frame();
		Host.Tap(Px(0, -0.8f));
		Assert.True(Host.Playing("shot"));
		Host.Run(0.6f);
		Assert.Equal("P20_bear_hit", bear.GetComponent<UISprite>().spriteName);
		Assert.All(m.BearGlue.GetComponentsInChildren<SpriteRenderer>(), r => Assert.Equal(3, r.sortingOrder));
		Assert.True(Host.Playing("collision"));
		Assert.False(m.Glue.activeSelf);
		Shoot(0.8f);
		Host.Run(0.6f);
		Assert.Equal("P20_gorilla_hit", gorilla.GetComponent<UISprite>().spriteName);
		Assert.Equal(7, gorilla.GetComponent<UIWidget>().depth);
		Host.Run(1.1f);
		Assert.True(win.activeSelf);
	}

	[Fact]
	public void DepthShotsMissOtherDepthsSplashTheSurroundingsAndGrownAnimalsLose()
	{
		GameObject[] parent = new GameObject[1];
		// The bear is moved to the gorilla's height of 0.725 but keeps its smaller 0.4 scale, so
		// the shot misses it and flies on to collider 5 at y 1.
		GAMEMANAGER_6V2 m = Deep(0.725f, 1f, parent);
		Host.Frame();
		Host.Tap(Px(0, -0.8f));
		Host.Run(0.6f);
		Assert.Equal("walk", bear.GetComponent<UISprite>().spriteName);
		Assert.Equal(3, parent[0].GetComponentInChildren<SpriteRenderer>().sortingOrder);
		Transform splash = parent[0].GetComponentInChildren<RemoveGlue>().transform;
		// Collider 5 is centred at 360 in its own units and is 40 tall, so 340/360 to 380/360 is
		// its vertical extent; the x range lies inside its 200-wide span.
		Assert.InRange(splash.position.y, 340 / 360f, 380 / 360f);
		Assert.InRange(splash.position.x, -100 / 360f, 90 / 360f);
		Host.Run(5.5f);
		Assert.Empty(parent[0].GetComponentsInChildren<SpriteRenderer>());
		// Setting the bear's scale to one is what makes the manager show the lose screen.
		bear.transform.localScale = Vector3.one;
		Host.Frame();
		Assert.True(lose.activeSelf);
	}
}
