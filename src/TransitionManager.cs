using UnityEngine;

/// <summary>
/// Loads the next scene; one sits in each scene.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	public static TransitionManager Instance;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// fadeOut says the caller fades the screen out itself (NGUIFading); the level loads at the
	/// end of the frame, so the fade and the loading dialog start in the scene being left.
	/// </summary>
	public void LoadScene(string sceneName, bool fadeOut){
		Application.LoadLevel(sceneName);
	}
}
