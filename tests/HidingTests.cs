/*
 * Tests the hiding game: GAMEMANAGER_4 and GAMEMANAGER_4V2 are each wired to a GAMEMANAGER_4_Caio
 * on the Caio object, which moves under a held axis, accelerometer tilt or gyro attitude. Trigger
 * blocks tagged BlockWin and BlockVisible decide win and lose, and AssertFacing checks that
 * sprite, width and collider change together.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HidingTests : World
{
	GameObject caio, mae, win, lose, manager;
	PolygonCollider2D[] polygons;

	void Scene(bool firstVersion, float caioX)
	{
		win = Go("win", active: false); lose = Go("lose", active: false);
		caio = Go("Caio", caioX); mae = Go("Mae", -1.5f);
		Sprite(caio, "P13_caio_head_front"); Sprite(mae, "");
		// There is one collider per facing, and AssertFacing expects only the one at index
		// collider to be enabled: 0 for front, 1 for right, 2 for left.
		polygons = new[] { Add<PolygonCollider2D>(caio), Add<PolygonCollider2D>(caio), Add<PolygonCollider2D>(caio) };
		foreach (PolygonCollider2D p in polygons) p.points = new[] { new Vector2(-0.05f, -0.05f), new Vector2(0.05f, 0.05f) };
		manager = Go("GameManager", tag: "GameManager");
		if (firstVersion)
			Add<GAMEMANAGER_4_Caio>(caio).gameV1 = Add<GAMEMANAGER_4>(manager, m => { m.Caio = caio; m.Mae = mae; m.winScreen = win; m.loseScreen = lose; });
		else
			Add<GAMEMANAGER_4_Caio>(caio).game = Add<GAMEMANAGER_4V2>(manager, m => { m.Caio = caio; m.Mae = mae; m.winScreen = win; m.loseScreen = lose; });
	}

	static void Block(string tag, float x, float y, float size)
	{
		Add<BoxCollider2D>(Go(tag, x, y, tag), c => { c.isTrigger = true; c.size = new Vector2(size, size); });
	}

	// Caio, held to the right from x 0, walks towards a block at x.
	void WalkRightTowards(bool firstVersion, string block, float x)
	{
		Scene(firstVersion, 0f);
		Block(block, x, 0f, 0.2f);
		Host.SetAxis("Horizontal", 1);
	}

	void AssertFacing(string side, int w, int collider)
	{
		Assert.Equal("P13_caio_head_" + side, caio.GetComponent<UISprite>().spriteName);
		Assert.Equal(w, caio.GetComponent<UIWidget>().width);
		for (int i = 0; i < 3; i++) Assert.Equal(i == collider, polygons[i].enabled);
	}

	[Fact]
	public void KeysWalkCaioIntoTheWinBlock()
	{
		WalkRightTowards(false, "BlockWin", 0.6f);
		// The block's 0.2 box spans x 0.5 to 0.7; after half a second of walking there is no win
		// yet, and after a full second the win shows and the manager is switched off.
		Host.Run(0.5f);
		AssertFacing("right", 121, 1);
		Assert.False(win.activeSelf);
		Host.Run(0.5f);
		Assert.True(win.activeSelf);
		Assert.False(manager.activeSelf);
	}

	[Fact]
	public void TiltMovesCaioAndMaeCatchesHimOnlyInSightWhileFacingHim()
	{
		Scene(false, -2f);
		Block("BlockVisible", -2f, 0f, 0.4f);
		SystemInfo.supportsAccelerometer = true;
		Input.acceleration = new Vector3(-0.5f, 0.2f, 0);
		// Tilting left and up for one second carries Caio from (-2, 0) to about (-2.6, 0.6),
		// outside the 0.4 block around (-2, 0).
		Host.Run(1f);
		AssertFacing("left", 121, 2);
		Assert.Equal(-2.6f, caio.transform.position.x, 2);
		Assert.Equal(0.6f, caio.transform.position.y, 2);
		Input.acceleration = Vector3.zero;
		// Standing still outside the block for seven seconds turns Caio to the front and Mae to
		// the left without a loss.
		Host.Run(7f);
		AssertFacing("front", 109, 0);
		Assert.Equal("P13_mae_head_left", mae.GetComponent<UISprite>().spriteName);
		Assert.False(lose.activeSelf);
		// Tilting right and down brings him back into the block, which now loses.
		Input.acceleration = new Vector3(0.5f, -0.8f, 0);
		Host.Run(1f);
		Assert.True(lose.activeSelf);
	}

	[Fact]
	public void FirstVersionWinsAndLosesThroughCaiosTriggers()
	{
		WalkRightTowards(true, "BlockWin", 0.6f);
		Host.Run(1f);
		Assert.True(win.activeSelf);

		// Restart resets the host and global state, so the second scene starts fresh.
		Restart();
		WalkRightTowards(true, "BlockVisible", 0.4f);
		Host.Run(0.5f);
		Assert.True(lose.activeSelf);
	}

	[Fact]
	public void FirstVersionTurnsTheGyroOnAfterATenthWhereSupportedAndCanSwapItsAxes()
	{
		SystemInfo.supportsGyroscope = true;
		Input.gyro.attitude = new Quaternion(-0.5f, 0f, 0f, 1f);
		Scene(true, 0f);
		// The gyro must still be off at 0.05 seconds and on by 0.15.
		Host.Run(0.05f);
		Assert.False(Input.gyro.enabled);
		Host.Run(0.1f);
		Assert.True(Input.gyro.enabled);
		Assert.Equal(0f, caio.transform.position.x, 3);
		Assert.True(caio.transform.position.y < -0.01f);
		// With changeOrientation set, the same attitude moves Caio right to about x 0.3 instead of
		// down.
		manager.GetComponent<GAMEMANAGER_4>().changeOrientation = true;
		Host.Run(0.5f);
		AssertFacing("right", 121, 1);
		Assert.Equal(0.3f, caio.transform.position.x, 1);
	}

	[Fact]
	public void UnusedManagerLogsClicks()
	{
		Cam();
		GameObject g = Go("u");
		Add<BoxCollider>(g);
		Add<GAMEMANAGER_u>(g);
		StringWriter log = Printed();
		Host.Tap(Px(0.2f, 0.2f));
		Assert.Contains("Clicked", log.ToString());
	}
}
