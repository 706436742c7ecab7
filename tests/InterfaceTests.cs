/*
 * Checks the small interface scripts one behaviour each: toggles that alternate texture and sound,
 * button effects and tween buttons, a bouncing ingredient, a word link inside a label, scrolling
 * textures and views, and URL opening. Most tests tap a component's object directly, while the
 * label test taps screen points from Px and needs the camera.
 */
using UnityEngine;
using Xunit;

public class InterfaceTests : World
{
	[Fact]
	public void ToggleImageAndSoundsAlternate()
	{
		Texture first = new Texture(), second = new Texture();
		GameObject image = Go("image"), sounds = Go("sounds");
		Add<UITexture>(image, t => t.mainTexture = first);
		Add<ToggleImage>(image, t => t.newTexture = second);
		// Clips of 0.1 seconds end before the 0.2 second wait, so the second tap is judged only by
		// which clip it starts.
		Add<ToggleSounds>(sounds, t => { t.audio1 = Sound(Go("one"), 0.1f); t.audio2 = Sound(Go("two"), 0.1f); });
		Host.Tap(image); Host.Tap(sounds);
		Assert.Same(second, image.GetComponent<UITexture>().mainTexture);
		Assert.True(Host.Playing("one") && !Host.Playing("two"));
		Host.Run(0.2f);
		Host.Tap(image); Host.Tap(sounds);
		Assert.Same(first, image.GetComponent<UITexture>().mainTexture);
		Assert.True(Host.Playing("two") && !Host.Playing("one"));
	}

	static void Tween(GameObject g, string name, float y, float time)
	{
		// Each iTweenEvent is a named move to height y over time seconds, which the buttons pick
		// by tweenName.
		Add<iTweenEvent>(g, e => { e.tweenName = name; e.values = iTween.Hash("position", new Vector3(0, y, 0), "time", time); });
	}

	[Fact]
	public void ButtonEffectsPlayTheirTweensAndParticles()
	{
		GameObject scaled = Go("scaled"), sparkle = Go("sparkle"), scale = Go("scale"), particles = Go("particles");
		// The scale tween starts disabled, so only the buttonFX tap can grow the object to 2
		// within 0.6 seconds.
		Add<TweenScale>(scaled, t => { t.to = new Vector3(2, 2, 2); t.duration = 0.5f; t.enabled = false; });
		Add<ParticleSystem>(sparkle);
		Add<buttonFX>(scale, b => b.target = scaled);
		Add<buttonFX>(particles, b => { b.target = sparkle; b.myBTNCMD = buttonFX.buttonCommand.playParticle; });
		Host.Tap(scale); Host.Tap(particles);
		Assert.True(sparkle.GetComponent<ParticleSystem>().isPlaying);
		Host.Run(0.6f);
		Assert.Equal(2f, scaled.transform.localScale.x);

		GameObject panel = Go("panel", 0, 0.5f), toggle = Go("toggle"), replay = Go("replay");
		Tween(panel, "hide", -1f, 0.5f); Tween(panel, "show", 1f, 0.2f);
		foreach (GameObject b in new[] { toggle, replay }) { Sprite(b, ""); Add<UIButton>(b); }
		Add<nguiPlayTweenClick>(toggle, n => { n.obj = panel; n.tweenName = "hide"; n.tweenName2 = "show"; n.isToggleAnim = n.toggleTexture = true; n.mySprite = toggle.GetComponent<UISprite>(); });
		Add<nguiPlayTweenClick>(replay, n => { n.obj = panel; n.tweenName = "hide"; });
		// Without any tap, the hide tween runs first, leaving the panel at -1 and the toggle's
		// normal sprite set to btn_hide.
		Host.Run(0.6f);
		Assert.Equal(-1f, panel.transform.position.y);
		Assert.Equal("btn_hide", toggle.GetComponent<UIButton>().normalSprite);
		Host.Tap(toggle);
		Host.Run(0.3f);
		Assert.Equal(1f, panel.transform.position.y);
		Assert.Equal("btn_show", toggle.GetComponent<UISprite>().spriteName);
		// Replay plays only hide and leaves the toggle's own alternation alone: the toggle's next
		// tap shows btn_hide, and the tap after that shows the panel again.
		Host.Tap(replay);
		Host.Run(0.6f);
		Assert.Equal(-1f, panel.transform.position.y);
		Host.Tap(toggle);
		Host.Run(0.1f);
		Assert.Equal("btn_hide", toggle.GetComponent<UISprite>().spriteName);
		Host.Tap(toggle);
		Host.Run(0.6f);
		Assert.Equal(1f, panel.transform.position.y);
	}

	[Fact]
	public void IngredientBouncesOnlyFromRest()
	{
		GameObject bowl = Go("bowl"), ingredient = Go("ingredient");
		Add<ShowIngredient>(bowl, s => { s.mainObj = bowl; s.ingredient = ingredient; s.multiplier = 1.5f; s.time = 0.3f; s.delay = 0.3f; s.interactionAudio = Sound(bowl, 0.2f); });
		Host.Tap(bowl);
		Host.Run(0.2f);
		Assert.True(ingredient.transform.localScale.x > 1.3f && bowl.transform.position.y > 0.03f);
		Host.Tap(bowl);
		// The 0.2 second clip has already ended, so silence here shows that a tap during the
		// bounce is ignored. After the 0.8 second wait, bowl and ingredient are back at rest, and
		// a tap plays again.
		Assert.False(Host.Playing("bowl"));
		Host.Run(0.8f);
		Assert.Equal(1f, ingredient.transform.localScale.x);
		Assert.Equal(0f, bowl.transform.position.y);
		Host.Tap(bowl);
		Assert.True(Host.Playing("bowl"));
	}

	[Fact]
	public void ClickingTheWordInALabelEnablesItsObject()
	{
		Cam();
		GameObject label = Go("label", -0.5f, 0), target = Go("target", active: false);
		Add<UILabel>(label, l => { l.text = "the red apple"; l.height = 40; });
		Add<labelButton>(label, b => { b.textToCheck = "red"; b.objToEnable = target; });
		// One cell is 20/360 world units, read as one character of the 40-high label. Taps at 9.5
		// cells land in apple, 3.5 on the space before red and 5.5 inside red. The 0.2 raise takes
		// a tap off the line.
		float cell = 20 / 360f;
		Host.Tap(Px(-0.5f + 9.5f * cell, 0));
		Host.Tap(Px(-0.5f + 5.5f * cell, 0.2f));
		Host.Tap(Px(-0.5f + 3.5f * cell, 0));
		Assert.False(target.activeSelf);
		Host.Tap(Px(-0.5f + 5.5f * cell, 0));
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void TexturesAndScrollViewsScrollAtTheirRate()
	{
		GameObject a = Go("a"), b = Go("b"), view = Go("view"), drag = Go("drag");
		Add<UITexture>(a, t => t.uvRect = new Rect(0, 0.5f, 1, 1)); Add<UITexture>(b);
		Add<NGUScrollTex>(a, s => s.uvAnimationRate = 0.5f);
		Add<TweenRect>(b, s => s.animateXSpeed = 0.25f);
		Add<UIDragScrollView>(drag, d => d.scrollView = Add<UIScrollView>(view));
		Add<autoMoveScrollView>(drag, m => m.dragSpeed = 0.3f);
		// After one second each rate shows as its distance: 0.5 in a's uv x with its y left at
		// 0.5, 0.25 in b's, and 0.3 in the view's x.
		Host.Run(1f);
		Assert.Equal(0.5f, a.GetComponent<UITexture>().uvRect.x, 2);
		Assert.Equal(0.5f, a.GetComponent<UITexture>().uvRect.y);
		Assert.Equal(0.25f, b.GetComponent<UITexture>().uvRect.x, 2);
		Assert.Equal(0.3f, view.transform.position.x, 2);
	}

	[Fact]
	public void OpenUrlOpensItsAddress()
	{
		GameObject link = Go("link");
		Add<OpenURL>(link, o => o.url = "https://example.org/privacy");
		Host.Tap(link);
		Assert.Equal(new[] { "https://example.org/privacy" }, Host.OpenedUrls);
	}
}
