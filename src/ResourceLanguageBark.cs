/*
 * Swaps this object's Image sprite or Text string for the chosen language when changeLanguage is
 * called; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceLanguageBark : MonoBehaviour {

    public Sprite rusSprite;
    public Sprite engSprite;

    public string rusText;
    public string engText;

	void Start () {

	}

    void Update()
    {

    }
	
	public void changeLanguage(listOfLanguage language){
		switch (language) {
			case listOfLanguage.Russian:
			// The sprite path runs only when both sprites are assigned; if either is missing, the
			// Text component gets rusText or engText instead.
			if (rusSprite != null && engSprite != null) {
                    this.GetComponent<Image>().sprite = rusSprite;
                } else {
                    this.GetComponent<Text>().text = rusText;
                }
				break;
			case listOfLanguage.English:
			if (rusSprite != null && engSprite != null) {
                    this.GetComponent<Image>().sprite = engSprite;
                } else {
                    this.GetComponent<Text>().text = engText;
                }
				break;
		}
	}
	
	
	public enum listOfLanguage{
		Russian,
		English,

	}
}
