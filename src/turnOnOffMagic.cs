using UnityEngine;

/// <summary>
/// Shows the mage's magic effect while it attacks.
/// </summary>
public class turnOnOffMagic : MonoBehaviour {

	public bool isAttack;
	public GameObject magicEffect;

	void Update () {
		if (magicEffect.activeSelf != isAttack)
			magicEffect.SetActive(isAttack);
	}
}
