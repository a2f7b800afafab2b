// Replacement for the sprite GUI library the game draws its menus, HUD and buttons with.
// Own code written from the game's calls. Screen space as the library's: x in pixels from the left,
// y up from the top (negative downward). position.z is the depth: a lower value is nearer (drawn in
// front, first to take a touch), as the game's overlays show (black fade at -2, its label at -3).
// Images are blank placeholders of 64x64 pixels. Each toolkit's Update, called by the engine every
// frame, runs its sprites' animations in game time and hands touches to its buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class UI
{
	public static UIToolkit firstToolkit;
}

public class UISpriteManager : MonoBehaviour
{
	// Made afresh in Awake (or on first use), so a copy made by Instantiate does not share them.
	List<UISprite> spriteList;
	List<UIAnimation> animationList;
	internal List<UISprite> sprites { get { return spriteList ?? (spriteList = new List<UISprite>()); } }
	internal List<UIAnimation> animations { get { return animationList ?? (animationList = new List<UIAnimation>()); } }
	internal void NewLists() { spriteList = new List<UISprite>(); animationList = new List<UIAnimation>(); }

	// The images are placeholders: there is nothing to load.
	public void loadTextureAndPrepareForUse() { }
	public void removeElement(UISprite sprite)
	{
		sprite.removed = true;
		sprites.Remove(sprite);
	}
}

public class UIToolkit : UISpriteManager
{
	// The game's own addition: while true no button takes a touch.
	public bool desactivarTouches;
	// The button the touch in progress began on.
	UIButton touched;

	void Awake()
	{
		NewLists();
		if (UI.firstToolkit == null) UI.firstToolkit = this;
	}

	// xPos, yPos: pixels from the top-left corner (yPos downward); depth becomes position.z.
	public UISprite addSprite(string name, int xPos, int yPos, int depth) { return Add(new UISprite(), name, xPos, yPos, depth); }

	internal T Add<T>(T sprite, string name, int xPos, int yPos, int depth) where T : UISprite
	{
		sprite.manager = this;
		sprite.image = name;
		sprite.position = new Vector3(xPos, -yPos, depth);
		sprites.Add(sprite);
		return sprite;
	}

	void Update()
	{
		foreach (UIAnimation a in animations.ToArray())
			if (a.Step(Time.deltaTime)) animations.Remove(a);
		Touches();
	}

	void Touches()
	{
		if (Input.GetMouseButtonDown(0))
		{
			touched = desactivarTouches ? null : ButtonAt(Input.mousePosition);
			if (touched != null) touched.TouchDown();
		}
		else if (!Input.GetMouseButton(0) && touched != null)
		{
			UIButton b = touched;
			touched = null;
			if (!desactivarTouches && !b.hidden && !b.removed && b.Contains(Input.mousePosition)) b.TouchUpInside();
		}
	}

	// The nearest visible button under a point in engine screen pixels; on equal depth the one added last.
	UIButton ButtonAt(Vector3 screenPoint)
	{
		UIButton best = null;
		foreach (UISprite s in sprites)
		{
			UIButton b = s as UIButton;
			if (b != null && !b.hidden && b.Contains(screenPoint) && (best == null || b.position.z <= best.position.z)) best = b;
		}
		return best;
	}

	// Host side: the sprites drawn, back to front (deepest first, then in the order added).
	public IEnumerable<UISprite> VisibleSprites { get { return sprites.Where(s => !s.hidden).OrderByDescending(s => s.position.z).ToList(); } }
	// Host side: the nearest visible button showing this image, or null.
	public UIButton FindButton(string image) { return VisibleSprites.OfType<UIButton>().LastOrDefault(b => b.image == image); }
}

public class UIObject
{
	public Color color = Color.white;
	public Vector3 position;
	public Vector3 eulerAngles;
	public Vector3 localScale = Vector3.one;
	internal UIToolkit manager;
}

public class UISprite : UIObject
{
	public float width = 64, height = 64;
	public bool hidden;
	// Host side: the image's file name as the game gave it.
	public string image { get; internal set; }
	internal bool centred, removed;

	public void setSize(float width, float height) { this.width = width; this.height = height; }
	// Moves the pivot to the centre. The sprite stays where it is drawn, so position moves to its centre.
	public void centerize()
	{
		if (centred) return;
		centred = true;
		position += new Vector3(drawnWidth / 2, -drawnHeight / 2, 0);
	}
	public void destroy() { manager.removeElement(this); }

	float drawnWidth { get { return width * Math.Abs(localScale.x); } }
	float drawnHeight { get { return height * Math.Abs(localScale.y); } }
	// Host side: the centre of the drawn sprite in engine screen pixels (y up from the bottom): where a tap on it lands.
	public Vector3 screenCenter
	{
		get
		{
			Vector3 c = centred ? position : position + new Vector3(drawnWidth / 2, -drawnHeight / 2, 0);
			return new Vector3(c.x, Screen.height + c.y, 0);
		}
	}
	// Whether a point in engine screen pixels falls on the drawn sprite (edges included).
	internal bool Contains(Vector3 screenPoint)
	{
		Vector3 c = screenCenter;
		return Math.Abs(screenPoint.x - c.x) <= drawnWidth / 2 && Math.Abs(screenPoint.y - c.y) <= drawnHeight / 2;
	}
}

public class UITouchableSprite : UISprite { }

public class UIButton : UITouchableSprite
{
	// Buttons made without a depth sit at depth 1.
	const int depth = 1;
	public event Action<UIButton> onTouchDown;
	public event Action<UIButton> onTouchUpInside;
	public static UIButton create(string filename, string highlightedFilename, int xPos, int yPos) { return create(UI.firstToolkit, filename, highlightedFilename, xPos, yPos); }
	public static UIButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos) { return manager.Add(new UIButton(), filename, xPos, yPos, depth); }
	internal void TouchDown() { if (onTouchDown != null) onTouchDown(this); }
	internal void TouchUpInside() { if (onTouchUpInside != null) onTouchUpInside(this); }
}

// A running tween: 'apply' sets the value for a fraction of the way (0 start, 1 target, exactly).
public class UIAnimation
{
	public Action onComplete;
	public bool autoreverse;
	readonly UISprite sprite;
	readonly float duration;
	readonly Func<float, float> ease;
	readonly Action<float> apply;
	float elapsed;
	bool stopped;

	internal UIAnimation(UIObject target, float duration, Func<float, float> ease, Action<float> apply)
	{
		sprite = (UISprite)target;
		this.duration = duration;
		this.ease = ease;
		this.apply = apply;
		sprite.manager.animations.Add(this);
	}

	// Ends it where it is, without onComplete.
	public void stop() { stopped = true; }

	// Advances by dt seconds; true once over (landed and onComplete called, stopped, or its sprite gone).
	internal bool Step(float dt)
	{
		if (stopped || sprite.removed) return true;
		elapsed += dt;
		float total = autoreverse ? 2 * duration : duration;
		if (elapsed >= total)
		{
			apply(autoreverse ? 0 : 1);
			if (onComplete != null) onComplete();
			return true;
		}
		float t = elapsed / duration;
		apply(ease(t <= 1 ? t : 2 - t));
		return false;
	}

	internal static float Lerp(float a, float b, float f) { return f == 1 ? b : a + (b - a) * f; }
	internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return f == 1 ? b : a + (b - a) * f; }
	internal static Color Lerp(Color a, Color b, float f) { return f == 1 ? b : a + (b - a) * f; }
}

public static class Easing
{
	public static class Linear
	{
		public static readonly Func<float, float> easeIn = t => t;
	}
}

public static class UIObjectAnimationExtensions
{
	public static UIAnimation alphaTo(this UIObject o, float duration, float target, Func<float, float> ease) { return alphaFromTo(o, duration, o.color.a, target, ease); }
	public static UIAnimation alphaFromTo(this UIObject o, float duration, float start, float target, Func<float, float> ease)
	{
		o.color.a = start;
		return new UIAnimation(o, duration, ease, f => o.color.a = UIAnimation.Lerp(start, target, f));
	}
	public static UIAnimation colorTo(this UIObject o, float duration, Color target, Func<float, float> ease)
	{
		Color start = o.color;
		return new UIAnimation(o, duration, ease, f => o.color = UIAnimation.Lerp(start, target, f));
	}
	public static UIAnimation eulerAnglesFromTo(this UIObject o, float duration, Vector3 start, Vector3 target, Func<float, float> ease)
	{
		o.eulerAngles = start;
		return new UIAnimation(o, duration, ease, f => o.eulerAngles = UIAnimation.Lerp(start, target, f));
	}
	public static UIAnimation scaleFromTo(this UIObject o, float duration, Vector3 start, Vector3 target, Func<float, float> ease)
	{
		o.localScale = start;
		return new UIAnimation(o, duration, ease, f => o.localScale = UIAnimation.Lerp(start, target, f));
	}
	public static UIAnimation positionTo(this UIObject o, float duration, Vector3 target, Func<float, float> ease) { return positionFromTo(o, duration, o.position, target, ease); }
	public static UIAnimation positionFromTo(this UIObject o, float duration, Vector3 start, Vector3 target, Func<float, float> ease)
	{
		o.position = start;
		return new UIAnimation(o, duration, ease, f => o.position = UIAnimation.Lerp(start, target, f));
	}
}

// Placement by screen fractions. Each sets position (keeping its depth) as for a sprite pinned at its
// top-left corner: positionCenter centres it, the right/bottom ones put its right/bottom edge at the
// fraction. On a centerized sprite the centre lands where that corner would.
public static class UISpritePositionExtensions
{
	public static void positionCenter(this UISprite s) { Place(s, (Screen.width - s.width) / 2, -(Screen.height - s.height) / 2); }
	public static void positionFromTopLeft(this UISprite s, float percentFromTop, float percentFromLeft) { Place(s, percentFromLeft * Screen.width, -percentFromTop * Screen.height); }
	public static void positionFromTopRight(this UISprite s, float percentFromTop, float percentFromRight) { Place(s, (1 - percentFromRight) * Screen.width - s.width, -percentFromTop * Screen.height); }
	public static void positionFromBottomRight(this UISprite s, float percentFromBottom, float percentFromRight) { Place(s, (1 - percentFromRight) * Screen.width - s.width, -(1 - percentFromBottom) * Screen.height + s.height); }
	static void Place(UISprite s, float x, float y) { s.position = new Vector3(x, y, s.position.z); }
}
