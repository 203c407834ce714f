// Stand-in for the NGUI widgets the game uses (outside code): labels, sprites, sliders, and the
// tweens that slide a screen on or off or fade a black widget in. Each change is printed.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	private string shown;
	public string text {
		get { return shown; }
		set { shown = Log.Change ("label", gameObject.name, shown, value); }
	}
}

public class UISprite : MonoBehaviour
{
	private string shown;
	public string spriteName {
		get { return shown; }
		set { shown = Log.Change ("sprite", gameObject.name, shown, value); }
	}
}

public class UISlider : MonoBehaviour
{
	private float position;
	/// <summary>From 0 to 1.</summary>
	public float sliderValue {
		get { return position; }
		set { position = Log.Change ("slider", gameObject.name, position, Math.Clamp (value, 0f, 1f)); }
	}
}

public class UITweener : MonoBehaviour
{
	protected string kind = "screen";
	public bool shown { get; private set; }

	/// <summary>Forward brings the widget on, backward takes it off.</summary>
	public void Play (bool forward)
	{
		shown = Log.Change (kind, gameObject.name, shown, forward);
	}
}

public class TweenPosition : UITweener
{
}

public class TweenAlpha : UITweener
{
	public TweenAlpha ()
	{
		kind = "fade";
	}
}
