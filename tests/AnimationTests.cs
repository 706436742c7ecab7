/*
 * Tests for tap-driven and time-driven sprite animation components. Each test builds objects with
 * World helpers, attaches the component under test, moves Host time forward with Run or Frame, and
 * simulates taps with Host.Tap. It then checks UISpriteAnimation.isPlaying and the sprite name
 * currently shown. Anim is the shared builder, and Shown is how a test reads which frame an
 * animation has reached.
 */
using UnityEngine;
using Xunit;

public class AnimationTests : World
{
	/// <summary>
	/// Builds a named object whose sprite is set up with the frames prefix 1 to 3 plus one name,
	/// "other", that does not start with the prefix. A UISpriteAnimation is then added with the
	/// given loop flag and prefix.
	/// </summary>
	static UISpriteAnimation Anim(string name, bool loop = true, string prefix = "f")
	{
		GameObject g = Go(name);
		Sprite(g, prefix + "1", prefix + "1", prefix + "2", prefix + "3", "other");
		return Add<UISpriteAnimation>(g, a => { a.loop = loop; a.namePrefix = prefix; });
	}

	/// <summary>
	/// Reads the current sprite name from the object's UISprite. This is the only way these tests
	/// see frames.
	/// </summary>
	static string Shown(Component c) { return c.GetComponent<UISprite>().spriteName; }

	[Fact]
	public void TapsPlayPausedAnimations()
	{
		UISpriteAnimation a = Anim("a", false), once = Anim("once"), later = Anim("later");
		Add<AnimateOnClick>(a.gameObject, x => { x.spriteToAnimate = a; x.pingPong = true; });
		Add<AnimateOnceOnClick>(once.gameObject, x => x.spriteToAnimate = once);
		GameObject delay = Go("delay");
		Add<delayAndPlayAnim>(delay, x => { x.delayTime = 0.5f; x.OBJSToPlay = new[] { later.gameObject }; });
		// Before any tap, all three components must leave their animations stopped, and a must
		// still show its first frame, f1.
		Host.Run(0.2f);
		Assert.False(a.isPlaying || once.isPlaying || later.isPlaying);
		Assert.Equal("f1", Shown(a));
		// With pingPong on and loop off, one tap runs a forward to its last frame, f3, within 0.1
		// s, and it stops there. The next tap runs it back to f1.
		Host.Tap(a.gameObject);
		Host.Run(0.1f);
		Assert.False(a.isPlaying);
		Assert.Equal("f3", Shown(a));
		Host.Tap(a.gameObject);
		Host.Run(0.1f);
		Assert.Equal("f1", Shown(a));
		Host.Tap(once.gameObject);
		Assert.True(once.isPlaying);
		// The first tap on once already used its single play. Tapping it again after a pause must
		// not restart it.
		once.Pause();
		Host.Tap(once.gameObject);
		Assert.False(once.isPlaying);
		// delayAndPlayAnim starts its targets delayTime after the tap. At 0.4 s later is still
		// stopped, and at 0.5 s it plays.
		Host.Tap(delay);
		Host.Run(0.4f);
		Assert.False(later.isPlaying);
		Host.Run(0.1f);
		Assert.True(later.isPlaying);
		// A second tap on the delay object does nothing. Even 0.6 s later, later stays paused.
		later.Pause();
		Host.Tap(delay);
		Host.Run(0.6f);
		Assert.False(later.isPlaying);
	}

	[Fact]
	public void FirstTapWakesCaioWithAYawn()
	{
		UISpriteAnimation first = Anim("first"), yawn = Anim("yawn", false, "P10_sprite_caio_yawn");
		// The test expects an AudioSource on the object right after Add, and gives it a 2 s clip
		// named yawn.
		Add<AnimateOnClick2>(first.gameObject, x => { x.spriteToAnimate1 = first; x.spriteToAnimate2 = yawn; })
			.GetComponent<AudioSource>().clip = new AudioClip("yawn", 2);
		// After the tap, first plays at once. The yawn animation and its sound start between 0.6
		// and 0.7 s, beginning at the yawn's first frame.
		Host.Tap(first.gameObject);
		Host.Run(0.6f);
		Assert.True(first.isPlaying);
		Assert.False(yawn.isPlaying);
		Host.Run(0.1f);
		Assert.True(yawn.isPlaying && Host.Playing("yawn"));
		Assert.Equal("P10_sprite_caio_yawn1", Shown(yawn));
		// After the 2 s clip has ended, a second tap restarts first but not the yawn. Only the
		// first tap wakes him.
		Host.Run(2f);
		first.Pause();
		Host.Tap(first.gameObject);
		Host.Run(1f);
		Assert.True(first.isPlaying);
		Assert.False(yawn.isPlaying || Host.Playing("yawn"));
	}

	[Fact]
	public void AnimateOnceThenRemove()
	{
		UISpriteAnimation a = Anim("a", false);
		Add<AnimateOnceOnClickDestroy>(a.gameObject, x => { x.spriteToAnimate = a; x.audio = Sound(Go("pop")); });
		// Assert.True on a GameObject uses Object's implicit bool, which turns false once the
		// object is destroyed. The object survives 1 s untouched. The tap plays pop immediately,
		// and the object is gone within the next 0.1 s, not on the tap itself.
		Host.Run(1f);
		Assert.True(a.gameObject);
		Host.Tap(a.gameObject);
		Assert.True(Host.Playing("pop"));
		Assert.True(a.gameObject);
		Host.Run(0.1f);
		Assert.False(a.gameObject);
	}

	[Fact]
	public void SwitchAnimationsRunOnceThenGoBack()
	{
		// All three animations start on prefix n. The atlas on the object "new" holds the switched
		// frames s1 to s3.
		UISpriteAnimation one = Anim("one", true, "n"), two = Anim("two", false, "n"), loop = Anim("loop", false, "n");
		UIAtlas atlas = Add<UIAtlas>(Go("new"), x => x.spriteNames.AddRange(new[] { "s1", "s2", "s3" }));
		Add<SwitchAnimClick>(one.gameObject, x => { x.newAtlas = atlas; x.newSpriteName = "s1"; x.newNamePrefix = "s"; });
		Add<SwitchAnimClick2>(two.gameObject, x => { x.newAtlas = atlas; x.newSpriteName = "s1"; x.newNamePrefix = "s"; });
		// SwitchAnimClickLoop is given no separate atlas, so its s frames are added to loop's own
		// atlas.
		loop.GetComponent<UISprite>().atlas.spriteNames.AddRange(new[] { "s1", "s2", "s3" });
		Add<SwitchAnimClickLoop>(loop.gameObject, x =>
		{
			x.animation = loop; x.sprite = loop.GetComponent<UISprite>(); x.spriteNormalPrefix = "n"; x.spriteNormalStart = "n1"; x.spriteNormalEnd = "n3";
			x.spriteSwitchPrefix = "s"; x.spriteSwitchStart = "s1"; x.spriteSwitchEnd = "s3";
		});
		// Although loop's flag is off, its animation still plays after 1 s. two, which does not
		// loop, has stopped by then.
		Host.Run(1f);
		Assert.True(loop.isPlaying);
		Assert.False(two.isPlaying);
		// The first tap on each object switches it to the s frames: one's prefix changes, two's
		// atlas changes, and loop's shown frame changes.
		Host.Tap(one.gameObject);
		Host.Tap(two.gameObject);
		Host.Tap(loop.gameObject);
		Assert.Equal("s", one.namePrefix);
		Assert.Same(atlas, two.GetComponent<UISprite>().atlas);
		Assert.True(two.isPlaying);
		Assert.StartsWith("s", Shown(loop));
		// A second tap on one restores prefix n and turns looping on. By 0.2 s later, loop has
		// also gone back to n and still plays.
		Host.Tap(one.gameObject);
		Host.Run(0.2f);
		Assert.Equal("n", one.namePrefix);
		Assert.True(one.loop && one.isPlaying);
		Assert.StartsWith("n", Shown(one));
		Assert.Equal("n", loop.namePrefix);
		Assert.True(loop.isPlaying);
		// With two's atlas set back and two playing again, a tap must leave that atlas as it is.
		two.GetComponent<UISprite>().atlas = one.GetComponent<UISprite>().atlas;
		two.Play();
		Host.Tap(two.gameObject);
		Assert.Same(one.GetComponent<UISprite>().atlas, two.GetComponent<UISprite>().atlas);
	}

	[Fact]
	public void TimedAnimationsPlayAndStopOnTime()
	{
		UISpriteAnimation every = Anim("every"), ranged = Anim("ranged"), stop = Anim("stop"), held = Anim("held");
		// every is capped at 1 s. ranged waits a time between timeCapMin and timeCapMax, 2 to 2.1
		// s. stop and held both stop after 0.5 s, but held waits for justStop because
		// useEventHandler is on.
		Add<SpriteAnimationController>(every.gameObject, x => x.timeCap = 1f);
		Add<SpriteAnimationController>(ranged.gameObject, x => { x.timeCapRange = true; x.timeCapMin = 2f; x.timeCapMax = 2.1f; });
		Add<StopAnimInTime>(stop.gameObject, x => x.timeToStopAnim = 0.5f);
		StopAnimInTime handler = Add<StopAnimInTime>(held.gameObject, x => { x.timeToStopAnim = 0.5f; x.useEventHandler = true; });
		// At 0.9 s, every has had looping turned off and is not playing, stop has already stopped,
		// and held still plays.
		Host.Run(0.9f);
		Assert.False(every.isPlaying || every.loop || stop.isPlaying);
		Assert.True(held.isPlaying);
		Host.Run(0.2f);
		Assert.True(every.isPlaying);
		Assert.False(ranged.isPlaying);
		// At 2.1 s, ranged has started within its 2 to 2.1 s window, and every shows frame f2.
		Host.Run(1f);
		Assert.True(ranged.isPlaying);
		Assert.Equal("f2", Shown(every));
		handler.justStop();
		Assert.False(held.isPlaying);
	}

	[Fact]
	public void TapPlaysTheAnimatorForItsTime()
	{
		GameObject g = Go("animated");
		Animator animator = Add<Animator>(g, a => { a.speed = 2f; a.enabled = false; });
		Add<ClickPlayANIMATOR>(g, x => { x.obj = g; x.timeToStop = 1f; });
		// After one frame the component has set the animator's speed to 0. The tap then enables
		// the disabled animator and restores its speed to 2.
		Host.Frame();
		Assert.Equal(0f, animator.speed);
		Host.Tap(g);
		Assert.True(animator.enabled);
		Assert.Equal(2f, animator.speed);
		// A second tap 0.5 s in does not extend the run. Speed is back to 0 at 1 s after the first
		// tap, the value of timeToStop.
		Host.Run(0.5f);
		Host.Tap(g);
		Host.Run(0.5f);
		Assert.Equal(0f, animator.speed);
	}
}
