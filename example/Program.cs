// The start: the host's part of the engine. It lays the scenes out as the editor would, launches
// the game, and sends the player's taps, read from standard input, as the engine would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The scenes as the editor lays them out, and the launch.</summary>
public static class Scenes
{
	public static GameObject manager; // the manager of the scene on show, which the taps reach
	public static MenuManager menu;
	public static GameManager game;
	public static LevelManager level;

	/// <summary>A first scene with MainSetter alone runs its first frame; then the menu loads.</summary>
	public static void Launch (AndroidStore store = AndroidStore.Google)
	{
		Engine.scenes ["MenuScene"] = BuildMenu;
		Engine.scenes ["GameScene"] = BuildGame;
		Engine.Boot ();
		new GameObject ("MainSetter").AddComponent<MainSetter> ();
		Engine.Run (0);
		Statics.SetStore (store);
		Application.LoadLevel ("MenuScene");
		Engine.Run (0.5f);
	}

	public static void BuildMenu ()
	{
		menu = Manager<MenuManager> ();
		game = null;
		level = null;
		Lay (menu);
	}

	public static void BuildGame ()
	{
		game = Manager<GameManager> ();
		menu = null;
		level = new GameObject ("LevelManager").AddComponent<LevelManager> ();
		game.road = level.road = new GameObject ("road").AddComponent<Road> ();
		game.roadRenderer = game.road.gameObject.AddComponent<Renderer> ();
		level.cars = Enum.GetNames (typeof (PlayerType)).Select (car => new GameObject (car + " car")).ToArray ();
		Lay (game);
		Lay (level);
		game.roadRenderer.material = game.dayRoadMat;
	}

	private static T Manager<T> () where T : MonoBehaviour, new()
	{
		T found = new GameObject (typeof (T).Name).AddComponent<T> ();
		manager = found.gameObject;
		new GameObject ("TransitionManager").AddComponent<TransitionManager> ();
		return found;
	}

	/// <summary>Gives each public field still empty a widget of its own, named after the field.</summary>
	private static void Lay (Component owner)
	{
		foreach (FieldInfo field in owner.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue (owner) != null)
				continue;
			string name = field.Name.Replace ("Tweener", "").Replace ("Screen", "");
			Type type = field.FieldType;
			if (type == typeof (GameObject)) {
				field.SetValue (owner, new GameObject (name));
			} else if (type == typeof (Material)) {
				field.SetValue (owner, new Material { name = name, mainTexture = new Texture { name = name.Replace ("Mat", "") } });
			} else if (type == typeof (TweenPosition[])) {
				field.SetValue (owner, new[] { new GameObject (name).AddComponent<TweenPosition> () });
			} else if (type.IsSubclassOf (typeof (Component))) {
				object widget = typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (type).Invoke (new GameObject (name), null);
				field.SetValue (owner, widget);
				Lay ((Component)widget);
			}
		}
	}
}

public static class Program
{
	/// <summary>An argument names the store (Google, Amazon, Nook); Google when none.</summary>
	public static void Main (string[] args)
	{
		Scenes.Launch (args.Length > 0 ? Enum.Parse<AndroidStore> (args [0]) : AndroidStore.Google);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Command (line.Trim ());
		}
	}

	/// <summary>Does what a line of input says, then runs half a second of frames.</summary>
	public static void Command (string line)
	{
		Tap (line);
		Engine.Run (0.5f);
	}

	private static void Tap (string line)
	{
		string[] words = line.Split (' ');
		float number = 0;
		bool numbered = words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		if (EtceteraAndroidManager.tapAlertButton (line)) {
			return;
		} else if (numbered && words [0] == "wait") {
			Engine.Run (number);
		} else if (numbered && Scenes.menu != null && (words [0] == "music" || words [0] == "fx")) {
			UISlider slider = words [0] == "music" ? Scenes.menu.musicSlider : Scenes.menu.FXSlider;
			slider.sliderValue = number;
			Scenes.manager.SendMessage (words [0] == "music" ? "OnMusicSliderChange" : "OnFXSliderChange");
		} else if ((line == "gem" || line == "crash") && Scenes.level != null) {
			Collider touched = new GameObject (line).AddComponent<Collider> ();
			touched.tag = line == "gem" ? "Gem" : "Obstacle";
			Scenes.level.gameObject.SendMessage ("OnTriggerEnter", touched);
		} else if (!Scenes.manager.SendMessage (line)) {
			Console.WriteLine ("unknown command: " + line);
		}
	}
}
