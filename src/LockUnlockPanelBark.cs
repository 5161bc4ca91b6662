using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Locks and unlocks the buttons that must not be used while an item is being placed, and the shop.
/// </summary>
public class LockUnlockPanelBark : MonoBehaviour
{
	public Button attackButton;
	public Button[] panelButtons;
	public Button shopButton;

	public void lockAttackButton()
	{
		attackButton.interactable = false;
	}

	public void UnlockAttackButton()
	{
		attackButton.interactable = true;
	}

	public void lockPanels()
	{
		foreach (Button button in panelButtons)
			button.interactable = false;
	}

	public void UnlockPanels()
	{
		foreach (Button button in panelButtons)
			button.interactable = true;
	}

	public void unlockShopPanel()
	{
		shopButton.interactable = true;
	}
}
