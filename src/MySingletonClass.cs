/*
 * Keeps one shared game-state component (night, hunter counts, game over, tutorial step, language)
 * reachable through Instance, which finds the object in the scene or creates one when none exists.
 */
using UnityEngine;

public class MySingletonClass :MonoBehaviour {
	
	
	private static MySingletonClass instance = null;
	public static MySingletonClass Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<MySingletonClass>();
			}

			if (instance == null)
			{
				GameObject go = new GameObject("MySingletonClass");
				instance = go.AddComponent<MySingletonClass>();
				
				Debug.Log("Could not locate an MySingletonClass object. MySingletonClass was Generated Automaticly.");
			}
			
			return instance;
		}
	}
	
	void Awake() {	
		// The first instance to wake is stored and kept across scene loads; later copies are not
		// stored.
		if(instance == null) { instance = this; DontDestroyOnLoad(this); }
	}
	
	//Set base properties
	   public int maxNightHuntersMage = 3;
	   public int maxNightHuntersWariors = 3;
	   public bool isNight = false;
	   public int curNightHuntersMage = 0;
	   public int curNightHuntersWariors = 0;
	   public float senstitivity=0.1f;
	   public bool isDamageTaken = false;
	   public bool isGameOver=false;
	   public int tutorialStep=0;
	   public SystemLanguage language = SystemLanguage.English;
	


   public void swapGameOver(){
		this.isGameOver=!this.isGameOver;
				
	}

}
