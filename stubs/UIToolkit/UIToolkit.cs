// Replacement for the sprite GUI library the game draws its menus, HUD and buttons with.
// Own code written from the game's calls. Screen space as the library's: x in pixels from the left,
// y up from the top (negative downward). Images are blank placeholders of 64x64 pixels.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UI
{
	public static UIToolkit firstToolkit;
}

public class UISpriteManager : MonoBehaviour
{
	public void loadTextureAndPrepareForUse() { throw new NotImplementedException(); }
	public void removeElement(UISprite sprite) { throw new NotImplementedException(); }
}

public class UIToolkit : UISpriteManager
{
	// The game's own addition: while true no button takes a touch.
	public bool desactivarTouches;
	public UISprite addSprite(string name, int xPos, int yPos, int depth) { throw new NotImplementedException(); }
}

public class UIObject
{
	public Color color;
	public Vector3 position;
	public Vector3 eulerAngles;
	public Vector3 localScale = Vector3.one;
}

public class UISprite : UIObject
{
	public float width, height;
	public bool hidden;
	public void setSize(float width, float height) { this.width = width; this.height = height; }
	public void centerize() { throw new NotImplementedException(); }
	public void destroy() { throw new NotImplementedException(); }
}

public class UITouchableSprite : UISprite { }

public class UIButton : UITouchableSprite
{
	public event Action<UIButton> onTouchDown;
	public event Action<UIButton> onTouchUpInside;
	public static UIButton create(string filename, string highlightedFilename, int xPos, int yPos) { throw new NotImplementedException(); }
	public static UIButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos) { throw new NotImplementedException(); }
}

public class UIAnimation
{
	public Action onComplete;
	public bool autoreverse;
	public void stop() { throw new NotImplementedException(); }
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
	public static UIAnimation alphaTo(this UIObject o, float duration, float target, Func<float, float> ease) { throw new NotImplementedException(); }
	public static UIAnimation alphaFromTo(this UIObject o, float duration, float start, float target, Func<float, float> ease) { throw new NotImplementedException(); }
	public static UIAnimation colorTo(this UIObject o, float duration, Color target, Func<float, float> ease) { throw new NotImplementedException(); }
	public static UIAnimation eulerAnglesFromTo(this UIObject o, float duration, Vector3 start, Vector3 target, Func<float, float> ease) { throw new NotImplementedException(); }
	public static UIAnimation scaleFromTo(this UIObject o, float duration, Vector3 start, Vector3 target, Func<float, float> ease) { throw new NotImplementedException(); }
	public static UIAnimation positionTo(this UIObject o, float duration, Vector3 target, Func<float, float> ease) { throw new NotImplementedException(); }
	public static UIAnimation positionFromTo(this UIObject o, float duration, Vector3 start, Vector3 target, Func<float, float> ease) { throw new NotImplementedException(); }
}

public static class UISpritePositionExtensions
{
	public static void positionCenter(this UISprite s) { throw new NotImplementedException(); }
	public static void positionFromTopLeft(this UISprite s, float percentFromTop, float percentFromLeft) { throw new NotImplementedException(); }
	public static void positionFromTopRight(this UISprite s, float percentFromTop, float percentFromRight) { throw new NotImplementedException(); }
	public static void positionFromBottomRight(this UISprite s, float percentFromBottom, float percentFromRight) { throw new NotImplementedException(); }
}
