using UnityEngine;

/// <summary>
/// The player's swing: attack for swingTime seconds, then idle again.
/// </summary>
public class TestSoldierAttack : MonoBehaviour
{
	public enum HeroState { idle, attack }

	public HeroState _heroStat;
	public float swingTime = 0.5f;

	public void Attack()
	{
		_heroStat = HeroState.attack;
		Animator animator = GetComponentInChildren<Animator>();
		if (animator != null)
			animator.SetTrigger("Attack");
		CancelInvoke();
		Invoke("EndAttack", swingTime);
	}

	void EndAttack()
	{
		_heroStat = HeroState.idle;
	}
}
