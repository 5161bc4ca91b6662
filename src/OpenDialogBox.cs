/*
 * Hides the dialog panel at start; each call toggles it, so the first call shows it.
 */
using UnityEngine;

public class OpenDialogBox : MonoBehaviour
{
    public GameObject dialogBoxPanel;
    private bool state;

	// Use this for initialization
	void Start ()
    {
        dialogBoxPanel.SetActive(false);
    }

    public void showHideDialogBox()
    {
        state = !state;
        dialogBoxPanel.SetActive(state);
    }
}
