/*
 * Drives the dress-up managers GAMEMANAGER_5 and GAMEMANAGER_5V2 through scenes built in code,
 * checking snapping, the order in which pieces appear, the removal of the starting clothes and the
 * win screen. The first test moves transforms directly between frames. The second drags pieces
 * with Host.Drag between screen points from Px, so it needs the camera from Cam.
 */
using UnityEngine;
using Xunit;

public class DressUpTests : World
{
	GameObject win, face, hair, shorts, undershirt;

	void Base()
	{
		// The win screen starts hidden and the face skeptical, so the final assertions can see the
		// manager change both.
		win = Go("win", active: false); face = Go("face"); hair = Go("hair"); shorts = Go("shorts"); undershirt = Go("undershirt");
		Sprite(face, "P14_caio_face_state_skeptical");
	}

	[Fact]
	public void PartsSnapOntoTheirTargetsAndTheEighthWins()
	{
		Base();
		GameObject[] parts = new GameObject[9], targets = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			// All nine parts start together at (-0.875, -0.5), and only part0 is active; targets
			// lie along y 0.5 at x 0, 0.2, 0.4 and so on.
			parts[i] = Go("part" + i, -0.875f, -0.5f, active: i == 0);
			Add<Rigidbody2D>(parts[i], b => b.gravityScale = 0);
			Sprite(Go("sprite"), "floor").transform.parent = parts[i].transform;
			targets[i] = Go("target" + i, 0.2f * i, 0.5f);
		}
		Sprite(Go("Mask"), "mask").transform.parent = parts[4].transform;
		GAMEMANAGER_5 game = Add<GAMEMANAGER_5>(Go("GameManager", tag: "GameManager"), m =>
		{
			m.winScreen = win; m.part = Go("part"); m.face = face; m.hair = hair; m.shorts = shorts; m.undershirt = undershirt;
			m.parts = parts; m.targets = targets;
		});
		Host.Frame();
		// An offset of 0.15 is too far to snap, so ActivePart stays 0; the loop's offset of (0.05,
		// 0.05), about 0.07 away, does snap.
		parts[0].transform.position = targets[0].transform.position + new Vector3(0.15f, 0, 0);
		Host.Frame();
		Assert.Equal(0, game.ActivePart);
		// Only eight of the nine parts are placed; part8 is expected to end active but unplaced,
		// and the win still shows.
		for (int i = 0; i < 8; i++)
		{
			parts[i].transform.position = targets[i].transform.position + new Vector3(0.05f, 0.05f, 0);
			Host.Frame();
			Assert.Equal(targets[i].transform.position.x, parts[i].transform.position.x, 4);
			Assert.True(parts[i].GetComponent<Rigidbody2D>().isKinematic);
			Assert.StartsWith("P14_dragdrop_", parts[i].GetComponentInChildren<UISprite>().spriteName);
			if (i < 7) Assert.True(parts[i + 1].activeSelf && parts[i + 1].transform.position.y == -0.5f);
		}
		Assert.False(undershirt.activeSelf || shorts.activeSelf || hair.activeSelf);
		Assert.True(parts[8].activeSelf);
		Assert.True(win.activeSelf);
		Assert.Equal("P14_caio_face_state_neutral", face.GetComponent<UISprite>().spriteName);
		Assert.Equal("P14_dragdrop_mask_state_neutral", parts[4].transform.FindChild("Mask").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void DroppedPiecesAreWornOnTheirBlockOrPutBack()
	{
		Base();
		Cam();
		GameObject manager = Go("GameManager", tag: "GameManager");
		Add<BoxCollider>(manager, c => c.size = new Vector3(0.2f, 0.2f, 1));
		GameObject[] floor = new GameObject[8], onCaio = new GameObject[8], blocks = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			// Every floor piece starts inactive at (-1.5, -0.5) and every block at (1, 0.5), so
			// each drag starts from the same floor spot and reaches the next piece in turn.
			Add<BoxCollider2D>(floor[i] = Go("floor" + i, -1.5f, -0.5f, active: false));
			onCaio[i] = Go("on" + i, active: false);
			Add<BoxCollider2D>(blocks[i] = Go("block" + i, 1f, 0.5f));
		}
		Add<TweenAlpha>(floor[0], t => t.to = 0);
		Add<SpriteRenderer>(onCaio[4]);
		Sprite maskFinal = new Sprite();
		Add<UIPanel>(win);
		Add<GAMEMANAGER_5V2>(manager, m =>
		{
			m.onfloor = floor; m.onCaio = onCaio; m.blocks = blocks; m.winScreen = win; m.face = face; m.maskFinal = maskFinal;
			m.hair = hair; m.shorts = shorts; m.undershirt = undershirt; m.drop = Sound(Go("drop")); m.worn = Sound(Go("worn"));
		});
		Host.Frame();
		// The manager's 0.2 collider at the origin is the drop point: letting go there plays drop,
		// sends floor[0] back to x -1.5 and raises its TweenAlpha target from 0 to 1.
		Host.Drag(Px(-1.5f, -0.5f), Px(0, 0), 5);
		Assert.True(Host.Playing("drop"));
		Assert.Equal(-1.5f, floor[0].transform.position.x, 4);
		Assert.Equal(1f, floor[0].GetComponent<TweenAlpha>().to);
		for (int i = 0; i < 8; i++)
		{
			Host.Drag(Px(-1.5f, -0.5f), Px(1f, 0.5f), 5);
			Assert.True(Host.Playing("worn"));
			// Assert.False on a GameObject uses Unity's destroyed-object truth test, so each worn
			// floor piece must be destroyed, as the three starting clothes are below.
			Assert.False(floor[i]);
			Assert.True(onCaio[i].activeSelf);
		}
		Assert.False(undershirt || shorts || hair);
		Assert.Equal("P14_caio_face_state_neutral", face.GetComponent<UISprite>().spriteName);
		Assert.Same(maskFinal, onCaio[4].GetComponent<SpriteRenderer>().sprite);
		// The two runs bracket the win screen's appearance at between 1.4 and 1.6 seconds after
		// the last piece.
		Host.Run(1.4f);
		Assert.False(win.activeSelf);
		Host.Run(0.2f);
		Assert.True(win.activeSelf);
		Assert.Equal(100, win.GetComponent<UIPanel>().depth);
	}
}
