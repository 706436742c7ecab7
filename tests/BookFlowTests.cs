/*
 * Tests for the book's page flow. They cover arrow buttons that load levels unless locked, saved
 * level completion, the title's Play, Reset and narration buttons, and page sounds mixed with
 * narration. They also cover a loading overlay kept across levels, fades, a load screen, camera
 * cross-fades and a clamped Rect lerp. Levels are registered as setup callbacks with
 * Host.RegisterLevel and entered with Host.LoadLevel. PlayerPrefs values are checked again after
 * Restart to show what was written to the file.
 */
using System.IO;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class BookFlowTests : World
{
	/// <summary>
	/// Builds a page arrow: a sprite and button named arrow, a loader aimed at to, a click sound,
	/// and arrowBTNState with the given flags. arrow_off is the sprite the arrow shows when it is
	/// off.
	/// </summary>
	static GameObject Arrow(string to, bool first = false, bool locked = false, bool beat = false)
	{
		GameObject g = Go("arrow");
		Sprite(g, "arrow");
		Add<UIButton>(g, b => b.normalSprite = "arrow");
		Add<LoadLevelOnClick>(g, l => l.levelName = to);
		Add<UIPlaySound>(g, s => s.audioClip = new AudioClip("click", 1));
		Add<arrowBTNState>(g, a => { a.veryFirstPage = first; a.btnDisabled = locked; a.disabledName = "arrow_off"; a.autoBeatLevel = beat; });
		return g;
	}

	[Fact]
	public void PageArrowsLoadTheirLevelUnlessLocked()
	{
		GameObject[] arrows = null;
		// Each level's setup reassigns arrows, so the array always holds the arrows of the level
		// loaded last. In p1 the first arrow is the very first page and the second is locked. p2's
		// arrow beats its level automatically.
		Host.RegisterLevel("p1", () => arrows = new[] { Arrow("p2", first: true), Arrow("p2", locked: true) });
		Host.RegisterLevel("p2", () => arrows = new[] { Arrow("p1", beat: true) });
		Host.LoadLevel("p1");
		Host.Run(0.1f);
		// While p1 is not beaten, a tap on either arrow, even the unlocked first-page one, shows
		// arrow_off, disables the button, plays no click and leaves the level at p1.
		foreach (GameObject a in arrows)
		{
			Host.Tap(a);
			Assert.Equal("arrow_off", a.GetComponent<UISprite>().spriteName);
			Assert.Equal(UIButtonColor.State.Disabled, a.GetComponent<UIButton>().state);
			Assert.False(Host.Playing("click"));
		}
		Assert.Equal("p1", Host.LevelName);
		// After the current level is beaten and p1 is reloaded, the locked arrow, arrows[1], now
		// loads p2.
		DataManager.beatCurrentLevel();
		Host.LoadLevel("p1");
		Host.Run(0.1f);
		Host.Tap(arrows[1]);
		Assert.Equal("p2", Host.LevelName);
		// Leaving p2 by its autoBeatLevel arrow marks p2 completed in MadLevelProfile.
		Host.Run(0.1f);
		Host.Tap(arrows[0]);
		Assert.Equal("p1", Host.LevelName);
		Assert.True(MadLevelProfile.IsCompleted("p2"));
		// Passing false as the second argument clears completion, and the one-argument call sets
		// it again.
		DataManager.beatCurrentLevel("p2", false);
		Assert.False(MadLevelProfile.IsCompleted("p2"));
		DataManager.beatCurrentLevel("p2");
		Assert.True(MadLevelProfile.IsCompleted("p2"));
		// Completion is saved to the file, so after Restart p2's locked arrow still loads p1.
		PlayerPrefs.Save();
		Restart();
		Host.RegisterLevel("p1", () => { });
		Host.RegisterLevel("p2", () => arrows = new[] { Arrow("p1", locked: true) });
		Host.LoadLevel("p2");
		Host.Run(0.1f);
		Host.Tap(arrows[0]);
		Assert.Equal("p1", Host.LevelName);
	}

	/// <summary>
	/// Loads the Title level built by Book.Title, with an empty Maze level for Play to load, and
	/// lets 0.1 s pass so the title starts.
	/// </summary>
	void Title()
	{
		Host.RegisterLevel("Title", Book.Title);
		Host.RegisterLevel("Maze", () => { });
		Host.LoadLevel("Title");
		Host.Run(0.1f);
	}

	[Fact]
	public void PlayLoadsAtOnceOrOffersAResetWhenProgressIsSaved()
	{
		Title();
		// With Maze already beaten, Play does not load. It shows the reset popup, which appears
		// only between 0.25 and 0.35 s after the tap.
		DataManager.beatCurrentLevel("Maze");
		Host.Tap(Book.Play);
		Host.Run(0.25f);
		Assert.False(Book.Popup.activeSelf);
		Host.Run(0.1f);
		Assert.True(Book.Popup.activeSelf);
		// Once Reset is tapped, Play loads Maze on that same tap, with no popup.
		Host.Tap(GameObject.Find("Reset"));
		Host.Tap(Book.Play);
		Assert.Equal("Maze", Host.LevelName);
	}

	[Fact]
	public void NarrationButtonFlipsAndSavesTheSetting()
	{
		Title();
		// The button starts on. One tap turns it off and stores ReadToMe as 0 in PlayerPrefs.
		Assert.Equal("btn_narration_on", Book.Narration.GetComponent<UISprite>().spriteName);
		Host.Tap(Book.Narration);
		Assert.Equal("btn_narration_off", Book.Narration.GetComponent<UISprite>().spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt("ReadToMe"));
		// After a reload the button still shows off, even though Globals.readToMe was just set to
		// 1, so the title goes by the stored value.
		Globals.readToMe = 1;
		Host.LoadLevel("Title");
		Host.Run(0.1f);
		Assert.Equal("btn_narration_off", Book.Narration.GetComponent<UISprite>().spriteName);
		// In the stub, Application.Quit is the path that saves PlayerPrefs besides an explicit
		// Save. The off setting must survive the Escape press and Restart.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Restart();
		Title();
		Assert.Equal("btn_narration_off", Book.Narration.GetComponent<UISprite>().spriteName);
	}

	/// <summary>
	/// Builds a page with the given number of background sources, each a 30 s clip named name+bg,
	/// and last a 2 s narration clip named name+read, then adds PlayAudio. The array follows that
	/// order, so the narration is the last entry.
	/// </summary>
	static AudioSource[] Page(string name, int background)
	{
		GameObject g = Go(name);
		for (int i = 0; i < background; i++) Sound(g, 30f).clip.name = name + "bg";
		Sound(g, 2f).clip.name = name + "read";
		Add<PlayAudio>(g);
		return g.GetComponents<AudioSource>();
	}

	[Fact]
	public void PageSoundsMixWithTheNarration()
	{
		// alone has no background, so its single source is the narration, and it plays at full
		// volume. In read, both backgrounds play at 0.04 while the narration waits.
		AudioSource[] alone = Page("alone", 0), read = Page("read", 2);
		Host.Run(0.5f);
		Assert.True(alone[0].isPlaying);
		Assert.Equal(1f, alone[0].volume);
		Assert.True(read[0].isPlaying && read[1].isPlaying && !read[2].isPlaying);
		Assert.Equal(0.04f, read[0].volume);
		// read's narration starts between 0.5 and 1.1 s.
		Host.Run(0.6f);
		Assert.True(read[2].isPlaying);
		// The backgrounds stay ducked at 0.04 until 4 s, then rise. By 4.5 s, read[1] is between
		// 0.3 and 0.36.
		Host.Run(2.9f);
		Assert.Equal(0.04f, read[1].volume, 3);
		Host.Run(0.5f);
		Assert.InRange(read[1].volume, 0.3f, 0.36f);

		// With readToMe at 0, the narration never starts and the background plays at full volume.
		Globals.readToMe = 0;
		AudioSource[] quiet = Page("quiet", 1);
		Host.Run(2f);
		Assert.True(quiet[0].isPlaying);
		Assert.Equal(1f, quiet[0].volume);
		Assert.False(quiet[1].isPlaying);
	}

	[Fact]
	public void LoadingOverlayIsKeptAcrossLevelsAndFades()
	{
		singletonOBJ kept = null, copy = null;
		// Both levels create an object tagged loadingOBJ carrying singletonOBJ, and level b also
		// adds EveryScene.
		Host.RegisterLevel("a", () => kept = Add<singletonOBJ>(Go("loading", tag: "loadingOBJ")));
		Host.RegisterLevel("b", () => { copy = Add<singletonOBJ>(Go("loading", tag: "loadingOBJ")); Add<EveryScene>(Go("every")); });
		Host.LoadLevel("a");
		Host.Run(0.1f);
		// enableLoadingOBJ fades the shared Fader fully in, to 1, within 0.6 s.
		kept.enableLoadingOBJ();
		Host.Run(0.6f);
		Assert.Equal(1f, Fader.Instance.value);
		// After b loads, a's overlay survives and b's copy is destroyed, leaving one instance, and
		// the fade has returned to 0.
		Host.LoadLevel("b");
		Host.Run(0.6f);
		Assert.Equal(0f, Fader.Instance.value);
		Assert.True(kept.gameObject);
		Assert.False(copy.gameObject);
		// With the overlay itself destroyed, level c's EveryScene must run its first 0.1 s with no
		// Exception in the text collected by Printed.
		Object.Destroy(kept.gameObject);
		Host.RegisterLevel("c", () => Add<EveryScene>(Go("every")));
		Host.LoadLevel("c");
		StringWriter log = Printed();
		Host.Run(0.1f);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void AutoFadeFadesOutTwiceAndEscapeQuits()
	{
		// FadeIn with a zero time sets the value to 0 by the next frame. autoFade then brings it
		// to between 0.4 and 0.6 in 0.5 s.
		Fader.Instance.FadeIn(0f);
		Host.Frame();
		Add<autoFade>(Go("fade"));
		Host.Run(0.5f);
		Assert.InRange(Fader.Instance.value, 0.4f, 0.6f);
		Host.Run(0.55f);
		// Reset to 0 at 1.05 s, the value is still 0 at 1.25 s, so autoFade's second fade has not
		// moved it in that window.
		Fader.Instance.FadeIn(0f);
		Host.Run(0.2f);
		Assert.Equal(0f, Fader.Instance.value);
		// Escape is handled on the next frame. Host.HasQuit is the flag the stub's
		// Application.Quit sets.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void LoadScreenFadesThenSavesItsFlagAndHides()
	{
		GameObject screen = Go("load");
		Add<UIPanel>(screen);
		Add<DownloadObbExample>(Go("obb"), d => { d.loadScreen = screen; d.status = Add<UILabel>(Go("status")); });
		// After five frames the panel's alpha is 0.5, to three places.
		for (int i = 0; i < 5; i++) Host.Frame();
		Assert.Equal(0.5f, screen.GetComponent<UIPanel>().alpha, 3);
		// 0.2 s later the screen is hidden. The OBBLoaded flag, the string "true", is still there
		// after Restart, so it was saved and not only set.
		Host.Run(0.2f);
		Assert.False(screen.activeSelf);
		Restart();
		Assert.Equal("true", PlayerPrefs.GetString("OBBLoaded"));
	}

	[Fact]
	public void CamerasCrossFadeAndSnapWhenCalledMidFade()
	{
		Camera one = Add<Camera>(Go("one")), two = Add<Camera>(Go("two"));
		Add<ScreenWipe>(Go("wipe"));
		CrossFadeProExample fade = Add<CrossFadeProExample>(Go("fade"), f => { f.camera1 = one; f.camera2 = two; f.fadeTime = 1f; });
		// After the first frame only camera one is on. makeMeFade turns both on for the wipe.
		Host.Frame();
		Assert.False(two.enabled);
		fade.makeMeFade();
		Assert.True(one.enabled && two.enabled);
		// Halfway through the 1 s fadeTime, ScreenWipe.use.blend is 0.5, to one place.
		Host.Run(0.5f);
		Assert.Equal(0.5f, ScreenWipe.use.blend, 1);
		// A call made after a fade has finished fades back, leaving two off and one on.
		Host.Run(0.6f);
		fade.makeMeFade();
		Host.Run(1.1f);
		Assert.False(two.enabled);
		Assert.True(one.enabled);
		// The first call fades to two. The next starts back to one, and a third call 0.5 s into
		// that fade snaps to two at once, which stays on after the remaining time.
		fade.makeMeFade();
		Host.Run(1.1f);
		fade.makeMeFade();
		Host.Run(0.5f);
		fade.makeMeFade();
		Assert.True(two.enabled && !one.enabled);
		Host.Run(0.6f);
		Assert.True(two.enabled);
	}

	[Fact]
	public void RectLerpIsClamped()
	{
		// t is clamped to 1. At 0.5 each field is halfway, so width 100 to 200 gives 150. At 2 the
		// result is exactly the end rect, not twice past it.
		Rect r = ScreenFaderUtility.Lerp(new Rect(0, 0, 100, 100), new Rect(10, 20, 200, 300), 0.5f);
		Assert.Equal((5f, 10f, 150f, 200f), (r.x, r.y, r.width, r.height));
		r = ScreenFaderUtility.Lerp(new Rect(0, 0, 100, 100), new Rect(10, 20, 200, 300), 2f);
		Assert.Equal((10f, 20f, 200f, 300f), (r.x, r.y, r.width, r.height));
	}
}
