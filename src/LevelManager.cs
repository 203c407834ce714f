using UnityEngine;

/// <summary>
/// Runs the drive in the game scene: the chosen car, the points for the distance driven and the
/// gems picked up. A crash ends the run; GameManager then runs the continue countdown.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public enum LevelStates { LOADING, GAME, GAMEOVER }

	public static LevelManager Instance;

	public LevelStates levelstate = LevelStates.LOADING;
	public UILabel coinsDisplay;
	public UILabel gemsDisplay;
	public Road road;
	public GameObject[] cars; // one for each PlayerType, in its order

	private float points;
	private float timeDriven;
	private int gems;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Called by the engine when the scene loads, and by GameManager for a new run or a paid
	/// continue: a continue (Statics.resuming) keeps the run's points and gems.
	/// </summary>
	public void Start(){
		for(int i=0; i<cars.Length; i++){
			cars[i].SetActive(i == (int)Statics.currentPlayer);
		}
		if(!Statics.resuming){
			points = 0;
			timeDriven = 0;
			gems = 0;
		}
		coinsDisplay.text = ((int)points).ToString();
		gemsDisplay.text = gems.ToString();
		levelstate = LevelStates.GAME;
	}

	void Update(){
		if(levelstate != LevelStates.GAME){
			return;
		}
		points += road.speedRoll * Time.deltaTime;
		timeDriven += Time.deltaTime;
		coinsDisplay.text = ((int)points).ToString();
	}

	/// <summary>
	/// A gem counts once, twice after the doublegems purchase, and goes straight to the saved
	/// stash; anything else is a crash, which ends the run and submits its score and time.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(levelstate != LevelStates.GAME){
			return;
		}
		if(other.tag == "Gem"){
			int worth = Statics.hasDoubleGems() ? 2 : 1;
			gems += worth;
			gemsDisplay.text = gems.ToString();
			Statics.SetGems(Statics.GetGems() + worth);
		}else{
			levelstate = LevelStates.GAMEOVER;
			Statics.UpdateMyScore((long)points);
			Statics.UpdateMyTime((long)timeDriven);
		}
	}
}
