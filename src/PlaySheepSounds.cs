/*
 * Plays sheep sounds from the AINAVMESH component's state. While it attacks, the attack clip plays
 * whenever the source is silent. Otherwise a coroutine plays the idle clip and then blocks further
 * idle plays for the clip length plus delay.
 */
using UnityEngine;
using System.Collections;

public class PlaySheepSounds : MonoBehaviour {

	private AudioSource _as;
	public AudioClip sheepAttackSound;
	public AudioClip sheepIdleSound;
	private AINAVMESH.AIStat _currState;

	public float delay;
	private bool canPlayIdleSound = true;
	
	void Start () {
		_currState = GetComponent<AINAVMESH>()._aiStat;
		_as = GetComponent<AudioSource>();
	}
	
	void Update () {
	// The state is re-read each frame.
	_currState = GetComponent<AINAVMESH>()._aiStat;
	if(_currState == AINAVMESH.AIStat.attack & !_as.isPlaying)
		{
			_as.clip = sheepAttackSound;	
			_as.Play();

			
		}else
		if(canPlayIdleSound && _currState != AINAVMESH.AIStat.attack)
			{
				StartCoroutine(playWithDelay(delay));
				
			}
			
	}

	IEnumerator playWithDelay(float delay)
	{
		canPlayIdleSound = false;
		_as.clip = sheepIdleSound;
		_as.Play();
		// Example: a 2 s clip with delay 3 gives one idle sound every 5 s.
		yield return new WaitForSeconds(_as.clip.length + delay);
		canPlayIdleSound = true;
	}
}
