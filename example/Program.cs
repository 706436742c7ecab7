// The start: does the engine player's part for a title screen and the one-animal smell-maze page,
// with blank placeholder art made in code, and prints what a player would see after each step.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Book
{
	/// <summary>
	/// Each field holds an object built by Title or Maze, so Main and Show can reach it after Host
	/// builds a level; the fields keep pointing at the last objects built, even after a level
	/// change removes them.
	/// </summary>
	public static GameObject Narration, Play, Popup, Animal, TimeBar, Win, Lose;
	public static GameObject[] Smells, Arrows;

	public static void Title()
	{
		Camera();
		GameObject globals = new GameObject("Globals");
		globals.AddComponent<Globals>();
		globals.AddComponent<autoFade>();
		Narration = Box("Narration", -1f, 0.6f, 0.2f);
		Narration.AddComponent<UISprite>();
		Narration.AddComponent<ReadToMe>();
		Popup = new GameObject("ResetPopup");
		// Popup starts inactive and the Reset box is parented to it, so Host.Active skips Reset
		// and no tap can hit it until something activates Popup.
		Popup.SetActive(false);
		Box("Reset", 0f, -0.5f, 0.2f).AddComponent<ResetGame>().transform.parent = Popup.transform;
		Play = Box("Play", 0f, 0f, 0.3f);
		// Play carries CheckResetGame, set with the Maze level name and the hidden popup; Main
		// taps this object directly.
		CheckResetGame check = Play.AddComponent<CheckResetGame>();
		check.levelName = "Maze";
		check.resetGamePopup = Popup;
	}

	public static void Maze()
	{
		Camera();
		GameObject game = new GameObject("Game") { tag = "GameManager" };
		GAMEMANAGER_3V2 m = game.AddComponent<GAMEMANAGER_3V2>();
		// Each sound field gets its own AudioSource on the game object, with a clip named after
		// the field.
		m.smellFlip = Sound(game, "smellFlip");
		m.arrowClick = Sound(game, "arrowClick");
		m.badSmell = Sound(game, "badSmell");
		m.ticking = Sound(game, "ticking");
		// The blueprint is walkable everywhere but a white wall left of x = -0.5.
		Texture2D plan = new Texture2D(1280, 800);
		for (int x = 0; x < 460; x++)
			for (int y = 0; y < 800; y++) plan.SetPixel(x, y, new Color(1, 1, 1));
		m.Blueprint = new GameObject("Blueprint");
		m.Blueprint.AddComponent<UITexture>().mainTexture = plan;
		m.BearGorilla = Animal = Box("BearGorilla", 0f, 0f, 0.1f);
		// One x, y pair per row for Smell1 to Smell9, all on a 0.3-unit grid.
		float[,] at = { { 0.3f, 0f }, { -0.3f, 0.3f }, { 0.6f, 0.6f }, { 0.3f, 0.3f }, { -0.3f, -0.3f }, { 0.9f, 0f }, { 0.9f, 0.3f }, { 0.6f, -0.3f }, { -0.3f, 0.6f } };
		Smells = Enumerable.Range(0, 9).Select(i => Box("Smell" + (i + 1), at[i, 0], at[i, 1], 0.1f)).ToArray();
		// Every smell starts with the cover sprite, and Show lists only the smells whose sprite
		// has changed from it.
		foreach (GameObject s in Smells) s.AddComponent<UISprite>().spriteName = "P8_smell_cover";
		m.Smell1 = Smells[0]; m.Smell2 = Smells[1]; m.Smell3 = Smells[2]; m.Smell4 = Smells[3]; m.Smell5 = Smells[4];
		m.Smell6 = Smells[5]; m.Smell7 = Smells[6]; m.Smell8 = Smells[7]; m.Smell9 = Smells[8];
		m.TimeFiller = TimeBar = new GameObject("TimeFiller");
		m.winScreen = Win = new GameObject("WinScreen");
		m.loseScreen = Lose = new GameObject("LoseScreen");
		// Win and Lose start hidden, so Main's loop can stop as soon as either one becomes active.
		Win.SetActive(false);
		Lose.SetActive(false);
		// The arrows are placed from x = 0.6 in steps of 0.3 at y = -0.8, in the order right,
		// left, up, down; that order matches ButtonR to ButtonD below and the indices Main uses (0
		// is right, 2 is up).
		Arrows = new[] { "arrowR", "arrowL", "arrowU", "arrowD" }.Select((n, i) => Box(n, 0.6f + 0.3f * i, -0.8f, 0.2f)).ToArray();
		foreach (GameObject a in Arrows)
		{
			a.AddComponent<UISprite>();
			a.AddComponent<UIButton>();
			a.AddComponent<ArrowsClick>().game = game;
		}
		m.ButtonR = Arrows[0]; m.ButtonL = Arrows[1]; m.ButtonU = Arrows[2]; m.ButtonD = Arrows[3];
	}

	static void Camera()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		// Host.ToScreen measures from Camera.main's position, so with x and y at 0 the world point
		// (0, 0) maps to the screen point (640, 360).
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
	}

	static GameObject Box(string name, float x, float y, float size)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0f);
		// Pointer hit tests use the collider's bounds, so a tap lands within size / 2 of the box's
		// centre.
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, 1f);
		return g;
	}

	static AudioSource Sound(GameObject g, string clip)
	{
		AudioSource s = g.AddComponent<AudioSource>();
		s.clip = new AudioClip(clip, 1f);
		return s;
	}
}

public static class Program
{
	public static void Main()
	{
		// A fresh, empty temporary file stands in for the prefs, so no saved progress from an
		// earlier run carries over.
		Host.Reset(Path.GetTempFileName());
		Host.RegisterLevel("Title", Book.Title);
		Host.RegisterLevel("Maze", Book.Maze);
		Host.LoadLevel("Title");
		// LoadLevel only queues the level, and it is built at the end of the first frame; 0.1 s
		// rounds to 6 frames of 1/60 s.
		Host.Run(0.1f);
		Show("start");
		Host.Tap(Book.Play);
		Host.Run(0.1f);
		Show("tap Play");
		// Three taps on the right arrow, then five on the up arrow.
		foreach (int arrow in new[] { 0, 0, 0, 2, 2, 2, 2, 2 })
		{
			if (Book.Win.activeSelf || Book.Lose.activeSelf) break;
			// A tap at a screen point goes to whatever collider is nearest there, as a player's
			// finger would, unlike Tap(Book.Play), which names its target.
			Host.Tap(Host.ToScreen(Book.Arrows[arrow].transform.position));
			Host.Run(0.2f);
			Show("tap " + Book.Arrows[arrow].name);
		}
	}

	static void Show(string step)
	{
		// The maze fields exist only once Maze has been built, so they are read only while that
		// level is current.
		bool maze = Host.LevelName == "Maze";
		// Narration tests false once it has been destroyed, as happens at the level change if
		// nothing kept it, and then prints "-"; the smell list prints "none" when every smell
		// still shows its cover.
		Console.WriteLine("{0,-11} level {1}; narration {2}; animal {3}; smells showing: {4}; time bar {5}; end screen: {6}", step + ":", Host.LevelName,
			Book.Narration ? Book.Narration.GetComponent<UISprite>().spriteName : "-",
			maze ? Book.Animal.transform.position.ToString() : "-",
			maze ? string.Join(", ", Book.Smells.Select(s => s.GetComponent<UISprite>().spriteName).Where(n => n != "P8_smell_cover").DefaultIfEmpty("none")) : "-",
			maze ? Book.TimeBar.transform.localScale.x.ToString("F3") : "-",
			!maze ? "-" : Book.Win.activeSelf ? "win" : Book.Lose.activeSelf ? "lose" : "none");
	}
}
