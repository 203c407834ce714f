using UnityEngine;

/// <summary>
/// Fades the screen to black when a scene is left.
/// </summary>
public class NGUIFading : MonoBehaviour
{
	public TweenAlpha blackScreen; // the alpha tween of a full-screen black widget

	public void FadeOut(){
		blackScreen.Play(true);
	}
}
