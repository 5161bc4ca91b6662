/*
 * Trigger at a cave entrance. Each time the player enters it, the in-cave flag flips: the sound
 * system's audio stops when the flag turns on, and its game music plays again on the next entry.
 */
using UnityEngine;

public class PlayCaveSound : MonoBehaviour
{
    public bool isInCave;
    public GameObject soundSystem;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            isInCave = !isInCave;
            if (isInCave)
            {
                soundSystem.GetComponent<AudioSource>().Stop();
            }
            else
            {
                soundSystem.GetComponent<SoundSystem>().playMusic(soundSystem.GetComponent<SoundSystem>().gameMusic);
            }
        }
    }
}
