using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Tracks health, hunger, warmth, gold and crystals, drives the status bars and triggers game over.
/// </summary>
public class PlayerStats : MonoBehaviour {

	//maximum stats for status bars
	public float maxHealth = 100f;
	public float maxEat = 300f;
	public float maxWarmLevel = 100f;
	//tag string on our firePlace
	public string firePlaceTag = "FirePlace";

	//current stats values
	public float curHealth;
	public float curEat;
	public float curWarmLevel;
	//Image components as status bars
	public Image hpImage;
	public Image eatImage;
	public Image warmImage;


	//for gradual decrease of parameter over time
	private float timerHp;
	private float timerEat;
	private float timerWarm;
	
	public float decreasePerSecondHp; // how much reduce per second
	public float decreasePerSecondEat; // how much reduce per second
	public float decreasePerSecondWarm = 1f; // how much reduce per tick
	public float WarmingPerSecond = 1f; // how much warming per second while staying in the fire trigger
	private float dotRate = 5.0f;

	//Equipment status - amount of gold and crystals
	public int goldValue;
	public int crystalValue;
	public Text goldBarText;
	public Text crystalBarText;

	//game over panel
	public GameObject gameOverPanel;


	//LoadSavedGame
	public bool refreshValues = true;


	void Awake(){
	
		// A saved "PosX" key means a saved game exists, so values are loaded instead of reset.
		refreshValues =(PlayerPrefs.HasKey("PosX")) ? false : true;
	
	}
	public void swapGameOver(){
		MySingletonClass.Instance.isGameOver=false;
	}
	
	// Use this for initialization
	void Start () {
			
				// On a fresh game only gold and crystals are reset. The stats keep their Inspector
				// values.
				if(refreshValues){
				
				goldValue=0;
				crystalValue =0;
				
				}
				else
				{
				goldValue = PlayerPrefs.GetInt("goldValue");
				crystalValue = PlayerPrefs.GetInt("crystalValue");
				
			  curHealth= PlayerPrefs.GetFloat("curHealth");
			  curEat= PlayerPrefs.GetFloat("curEat");
			  curWarmLevel= PlayerPrefs.GetFloat("curWarmLevel");
				
				}


	}

	//Update Text of Equipment status
	void updateGoldValue(){
		goldBarText.text = goldValue.ToString();
	}
	
	void updateCrystalValue(){
		crystalBarText.text = crystalValue.ToString();
	}
	//game over setup
	void gameIsOver(){


		// Deleting "PosX" makes the next start a fresh game.
		PlayerPrefs.DeleteKey("PosX");
		gameOverPanel.SetActive(true);
		// Stops time-scaled updates, and the tiny far clip plane hides the scene behind the panel.
		Time.timeScale=0f;
		Camera.main.farClipPlane=0.1f;
	}
 
	//Update is called once per frame
	void Update () {
		// Once game over is set, this branch runs on every frame.
		if (MySingletonClass.Instance.isGameOver) {
			gameIsOver();		
		} else {

			//Checking all parameters to ensure their proper values
			if(curHealth>maxHealth){ curHealth=maxHealth; }
			if(curEat>maxEat){ curEat=maxEat; }
			if(curWarmLevel>maxWarmLevel){ curWarmLevel=maxWarmLevel; }
			if(curHealth<=0) {
				curHealth=0; 
				if(!MySingletonClass.Instance.isGameOver){
					MySingletonClass.Instance.isGameOver=true;
				}
			}
			//At night warmth falls; when warmth or food runs out, health falls
			if(MySingletonClass.Instance.isNight)	{
				decreaseWarm();
			}
			// Running out of warmth also empties food, so health drains from that point.
			if(curWarmLevel<=0) {
				curEat=0;
				decreaseHp();
			}
				decreaseEat();
			if(curEat<=0) {
				curEat=0;
				decreaseHp();		
			}


			//UpdateBars - Status bars and equipment amount 
			StartCoroutine(UpdateBars());
			

		}//if not gameover - 
	
	}

	//Coroutine to update the status bars at delay
	IEnumerator UpdateBars()
	{
		yield return new WaitForSeconds(0.5f);
		UpdateEatBar();
		UpdateHPBar();
		UpdateWarmBar();
		updateGoldValue();
		updateCrystalValue();

	}
	
	//gradual decrease of parameter over time
	void decreaseHp(){
		// Health drops by decreasePerSecondHp at most once per second of level time.
		if(timerHp+1.0f<Time.timeSinceLevelLoad){
			timerHp=Time.timeSinceLevelLoad;
			curHealth-=decreasePerSecondHp;
		}
	}
	
	void decreaseEat(){
		// Hunger stops falling at zero and is not driven negative by this step.
		if(curEat>0){
			if(timerEat+1.0f<Time.timeSinceLevelLoad){
				timerEat=Time.timeSinceLevelLoad;
				curEat-=decreasePerSecondEat;
			}
		}
		
	}
	void decreaseWarm(){
		// Warmth drops once every dotRate seconds (5 s), not every second, despite the field name.
		if(curWarmLevel>0 && Time.time > timerWarm){
		timerWarm = Time.time + dotRate;
			curWarmLevel-=decreasePerSecondWarm;
		}
		
	}
	//OnTriggerStay - Warming when near firePlaces
	void OnTriggerStay(Collider collider){
	    if(collider.tag == firePlaceTag)
		{
			// Warming scales with frame time, so it gives WarmingPerSecond per second of standing
			// in the trigger.
			curWarmLevel+= WarmingPerSecond * Time.deltaTime;
			warmImage.fillAmount = curWarmLevel / maxWarmLevel;
		}
	}
	
	
	//status bars update
	public void UpdateEatBar()
	{
		eatImage.fillAmount = curEat / maxEat;
	}
	public void UpdateHPBar()
	{
		hpImage.fillAmount = curHealth / maxHealth;
	}
	public void UpdateWarmBar()
	{
		warmImage.fillAmount = curWarmLevel / maxWarmLevel;
	}

	//save current parameter values
	public void saveGoldAndCrystalValue(){
	//save values to local storage
		PlayerPrefs.SetInt("goldValue", goldValue);
		PlayerPrefs.SetInt("crystalValue", crystalValue);

		PlayerPrefs.SetFloat("curHealth", curHealth);
		PlayerPrefs.SetFloat("curEat", curEat);
		PlayerPrefs.SetFloat("curWarmLevel", curWarmLevel);
	}


}
