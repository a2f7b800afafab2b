// Rules of the GUI library stand-in that the game's screens rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuiTests
{
	readonly UIToolkit toolkit;

	public GuiTests()
	{
		Host.NewScene();
		Screen.width = 960; Screen.height = 640;
		toolkit = new GameObject("UI").AddComponent<UIToolkit>();
		Host.SetMouse(Vector3.zero, false);
		Host.Frame();
	}

	static void Frames(float seconds) { for (int i = 0; i < seconds * 60; i++) Host.Frame(); }

	static void Tap(Vector3 down, Vector3 up)
	{
		Host.SetMouse(down, true); Host.Frame();
		Host.SetMouse(up, false); Host.Frame();
	}

	static List<string> Record(UIButton b, string name)
	{
		List<string> log = new List<string>();
		b.onTouchDown += s => log.Add(name + " down");
		b.onTouchUpInside += s => log.Add(name + " up");
		return log;
	}

	[Fact]
	public void TweenLandsExactlyOnItsTargetThenCallsOnComplete()
	{
		UISprite s = toolkit.addSprite("a.png", 7, 1, 0);
		int done = 0;
		UIAnimation a = s.positionTo(0.5f, new Vector3(100.3f, -33.7f, 0), Easing.Linear.easeIn);
		a.onComplete = () => done++;
		Frames(0.25f);
		Assert.Equal(0, done);
		Assert.InRange(s.position.x, 45f, 55f);
		Frames(0.5f);
		Assert.Equal(1, done);
		Assert.Equal(100.3f, s.position.x);
		Assert.Equal(-33.7f, s.position.y);
	}

	[Fact]
	public void StopEndsATweenWithoutOnComplete()
	{
		UISprite s = toolkit.addSprite("a.png", 0, 0, 0);
		bool done = false;
		UIAnimation a = s.alphaFromTo(0.5f, 0, 1, Easing.Linear.easeIn);
		a.onComplete = () => done = true;
		Frames(0.25f);
		a.stop();
		float alpha = s.color.a;
		Frames(1);
		Assert.False(done);
		Assert.Equal(alpha, s.color.a);
	}

	[Fact]
	public void AutoreversePlaysToTheTargetAndBackBeforeOnComplete()
	{
		UISprite s = toolkit.addSprite("a.png", 0, 0, 0);
		Vector3 start = s.position = new Vector3(10.1f, -20.3f, 0);
		int done = 0;
		UIAnimation a = s.positionTo(0.5f, new Vector3(10.1f, -35.3f, 0), Easing.Linear.easeIn);
		a.autoreverse = true;
		a.onComplete = () => done++;
		Frames(0.5f);
		Assert.Equal(0, done);
		Assert.InRange(s.position.y, -35.3f, -34f);
		Frames(0.55f);
		Assert.Equal(1, done);
		Assert.Equal(start.y, s.position.y);
	}

	[Fact]
	public void DestroyedSpriteLeavesTheScreenAndItsTweenStops()
	{
		UISprite s = toolkit.addSprite("a.png", 0, 0, 0);
		bool done = false;
		s.scaleFromTo(0.5f, new Vector3(2, 2, 2), Vector3.one, Easing.Linear.easeIn).onComplete = () => done = true;
		Host.Frame();
		s.destroy();
		Frames(1);
		Assert.False(done);
		Assert.Empty(toolkit.VisibleSprites);
	}

	[Fact]
	public void TapRaisesTouchDownThenTouchUpInside()
	{
		UIButton b = UIButton.create("b.png", "b.png", 0, 0);
		b.positionCenter();
		List<string> log = Record(b, "b");
		Tap(b.screenCenter, b.screenCenter);
		Assert.Equal(new[] { "b down", "b up" }, log);
	}

	[Fact]
	public void LiftingOutsideTheButtonRaisesNoTouchUpInside()
	{
		UIButton b = UIButton.create("b.png", "b.png", 0, 0);
		List<string> log = Record(b, "b");
		Tap(b.screenCenter, b.screenCenter + new Vector3(40, 0, 0));
		Assert.Equal(new[] { "b down" }, log);
	}

	[Fact]
	public void NoButtonTakesATouchWhileTouchesAreOff()
	{
		UIButton b = UIButton.create("b.png", "b.png", 0, 0);
		List<string> log = Record(b, "b");
		toolkit.desactivarTouches = true;
		Tap(b.screenCenter, b.screenCenter);
		Assert.Empty(log);
	}

	[Fact]
	public void TheNearestVisibleButtonTakesTheTouch()
	{
		UIButton near = UIButton.create("near.png", "near.png", 10, 10);
		near.position = new Vector3(near.position.x, near.position.y, -5);
		UIButton far = UIButton.create("far.png", "far.png", 0, 0);
		List<string> log = Record(far, "far");
		near.onTouchDown += b => log.Add("near down");
		Tap(near.screenCenter, near.screenCenter);
		near.hidden = true;
		Tap(near.screenCenter, near.screenCenter);
		Assert.Equal(new[] { "near down", "far down", "far up" }, log);
	}

	[Fact]
	public void PlacementLandsWhereTheCallersExpect()
	{
		UISprite s = toolkit.addSprite("a.png", 0, 0, 3);
		s.setSize(100, 40);
		s.positionFromTopLeft(0.25f, 0.5f);
		Assert.Equal(new Vector3(530, 640 - 160 - 20, 0), s.screenCenter);
		s.positionFromTopRight(0.5f, 0.25f);
		Assert.Equal(new Vector3(720 - 50, 320 - 20, 0), s.screenCenter);
		s.positionFromBottomRight(0, 0);
		Assert.Equal(new Vector3(960 - 50, 20, 0), s.screenCenter);
		s.positionCenter();
		Assert.Equal(new Vector3(480, 320, 0), s.screenCenter);
		Assert.Equal(3, s.position.z);
		s.centerize();
		Assert.Equal(new Vector3(480, -320, 3), s.position);
		Assert.Equal(new Vector3(480, 320, 0), s.screenCenter);
	}

	[Fact]
	public void FirstToolkitToWakeIsTheDefaultOneAndEachSceneStartsAfresh()
	{
		GameObject prefab = Host.Prefab("UIToolkitTutorial");
		prefab.AddComponent<UIToolkit>();
		UIToolkit tutorial = ((GameObject)Object.Instantiate(prefab)).GetComponent<UIToolkit>();
		UIButton monitor = UIButton.create(tutorial, "monitor.png", "monitor.png", 0, 0);
		List<string> log = Record(monitor, "monitor");
		UIButton.create("b.png", "b.png", 200, 0);
		Tap(monitor.screenCenter, monitor.screenCenter);
		Assert.Same(toolkit, UI.firstToolkit);
		Assert.Equal(new[] { "b.png" }, toolkit.VisibleSprites.Select(s => s.image));
		Assert.Equal(new[] { "monitor down", "monitor up" }, log);
		Host.NewScene();
		UIToolkit next = new GameObject("UI").AddComponent<UIToolkit>();
		Assert.Same(next, UI.firstToolkit);
	}
}
