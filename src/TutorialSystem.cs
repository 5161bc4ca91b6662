/*
 * Steps the player through a tutorial whose position, step, is read from MySingletonClass and
 * written back to it. startTutorial shows that step's sprite on the tutorial panel and pauses the
 * game for steps 0 to 3. Step 4 restores time and hides both panels. finishTutorial only acts
 * after startTutorial has run: it advances step and shows the next step right away, and after step
 * 0 it also unlocks the shop panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialSystem : MonoBehaviour {

	public GameObject inventoryTutorialPanel;
	private LockUnlockPanelBark lock_unlock;

    public Sprite[] sprites;

	public GameObject tutorialText;

	public int step; //0 or 1 unlock shop
	private bool isStarted;

	// Use this for initialization
	void Start () {
        step = MySingletonClass.Instance.tutorialStep;
		lock_unlock = GetComponent<LockUnlockPanelBark>();
	}

	public void startTutorial()
    {
	    isStarted = true;
	    // A step above 4 matches no case, so nothing changes except isStarted.
	    switch (step)
	    {
	        case 0:
	            Time.timeScale = 0;
	            inventoryTutorialPanel.SetActive(true);
	            // sprites needs an entry for each step from 0 to 3, so at least four.
	            inventoryTutorialPanel.GetComponent<Image>().sprite = sprites[step];
	            break;
	        case 1:
	            Time.timeScale = 0;
	            inventoryTutorialPanel.SetActive(true);
	            tutorialText.SetActive(false);
	            inventoryTutorialPanel.GetComponent<Image>().sprite = sprites[step];
	            break;
	        case 2:
	            Time.timeScale = 0;
	            inventoryTutorialPanel.SetActive(true);
	            tutorialText.SetActive(false);
	            inventoryTutorialPanel.GetComponent<Image>().sprite = sprites[step];
	            break;
	        case 3:
	            Time.timeScale = 0;
	            inventoryTutorialPanel.SetActive(true);
	            tutorialText.SetActive(false);
	            inventoryTutorialPanel.GetComponent<Image>().sprite = sprites[step];
	            break;
	        case 4:
	            Time.timeScale = 1;
	            inventoryTutorialPanel.SetActive(false);
	            tutorialText.SetActive(false);
	            break;

	    }
	}

	public void finishTutorial()
    {
	    if (isStarted)
	    {
	        // At step 4 or above no case matches, so finishing has no effect and the tutorial
	        // stays at its end.
	        switch (step)
	        {
	            case 0:
	                step++;
	                startTutorial();
	                lock_unlock.unlockShopPanel();
	                break;
	            case 1:
	                // The startTutorial call just after this pauses again for steps 2 and 3, so
	                // time only really runs again when step 4 is reached.
	                Time.timeScale = 1;
	                step++;
	                startTutorial();
	                break;
	            case 2:
	                Time.timeScale = 1;
	                step++;
	                startTutorial();
	                break;
	            case 3:
	                inventoryTutorialPanel.SetActive(false);
	                Time.timeScale = 1;
	                step++;
	                startTutorial();
	                break;
	        }
	    }
	    // step is saved even when nothing has started, which writes the unchanged value back.
	    MySingletonClass.Instance.tutorialStep = step;
	}
}
