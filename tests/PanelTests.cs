/*
 * Covers the panel buttons: info, privacy and popup hiding, the settings dialogue with its loading
 * fade, ToggleBTN and ToggleHowToBtn. Each test taps the button's own object and then reads
 * activeSelf or the Fader value.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PanelTests : World
{
	[Fact]
	public void InfoAndPrivacyButtonsShowAndHideTheirPanels()
	{
		GameObject info = Go("info"), shown = Go("shown", active: false), panel = Go("panel", active: false);
		GameObject close = Go("close"), show = Go("show"), privacy = Go("privacy");
		Add<CloseInfo>(close, c => c.infoObj = info);
		Add<ShowInfo>(show, c => c.showObj = shown);
		Add<Privacy>(privacy, c => c.panel = panel);
		Host.Tap(close); Host.Tap(show); Host.Tap(privacy);
		Assert.False(info.activeSelf);
		Assert.True(shown.activeSelf);
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void HidePopupWaitsHalfASecond()
	{
		GameObject popup = Go("popup"), button = Go("ok");
		Add<hidePopup>(button, c => c.popup = popup);
		Host.Tap(button);
		// A wait of 0.4 seconds is just short of the half-second delay, and the next 0.1 reaches
		// it.
		Host.Run(0.4f);
		Assert.True(popup.activeSelf);
		Host.Run(0.1f);
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void SettingsDialogueSetsItsStateAndFadesOutTheLoadingOverlayIfThereIsOne()
	{
		GameObject dialogue = Go("dialogue", active: false), open = Go("open"), close = Go("close");
		Add<SettingsDialogue>(open, c => { c.settingsDialogue = dialogue; c.stateToChange = true; });
		Add<SettingsDialogue>(close, c => c.settingsDialogue = dialogue);
		Host.Tap(open);
		Assert.True(dialogue.activeSelf);
		Host.Tap(close);
		Assert.False(dialogue.activeSelf);

		// The fader is brought fully in, and a singletonOBJ tagged loadingOBJ is added before the
		// new dialogue, which must fade it back to 0 within 0.6 seconds.
		Fader.Instance.FadeIn(0f);
		Host.Frame();
		Add<singletonOBJ>(Go("loading", tag: "loadingOBJ"));
		Add<SettingsDialogue>(Go("settings"), c => c.settingsDialogue = dialogue);
		Host.Run(0.6f);
		Assert.Equal(0f, Fader.Instance.value);
	}

	[Fact]
	public void ToggleBtnFlipsEachObjectOrHidesOnlyTheFirst()
	{
		GameObject a = Go("a"), b = Go("b", active: false), toggle = Go("toggle"), hide = Go("hide");
		Add<ToggleBTN>(toggle, c => c.toggleOBJS = new[] { a, b });
		Add<ToggleBTN>(hide, c => { c.toggleOBJS = new[] { a, b }; c.onlyFalse = true; });
		Host.Tap(toggle);
		Assert.False(a.activeSelf);
		Assert.True(b.activeSelf);
		// The second toggle tap restores a to on and b to off, so the onlyFalse tap turns a off
		// while b is already off.
		Host.Tap(toggle);
		Host.Tap(hide);
		Assert.False(a.activeSelf);
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void ToggleHowToHidesOnlyWhileItsHowToIsActive()
	{
		// The tag HowTo2 pairs with btnNum 2; while that object is inactive, the tap hides nothing
		// and prints no exception.
		GameObject howTo = Go("howTo", tag: "HowTo2", active: false), other = Go("other"), button = Go("button");
		Add<ToggleHowToBtn>(button, c => { c.btnNum = 2; c.hideOBJS = new[] { other }; });
		StringWriter log = Printed();
		Host.Tap(button);
		Assert.True(other.activeSelf);
		Assert.DoesNotContain("Exception", log.ToString());
		howTo.SetActive(true);
		Host.Tap(button);
		Assert.False(other.activeSelf);
	}
}
