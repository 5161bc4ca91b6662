using System.Collections;
using UnityEngine;

/// <summary>
/// Plays its clip again and again with a pause of delay seconds between plays.
/// </summary>
public class PlaySoundWithDelay : MonoBehaviour
{
    private AudioSource _as;
    public int delay;

    private void Awake()
    {
        _as = GetComponent<AudioSource>();
    }

    // Use this for initialization
    private IEnumerator Start()
    {
        while (true)
        {
            _as.Play();
            // Waits the clip's length plus the delay, e.g. a 3 s clip with delay 2 plays every 5
            // s; a missing clip throws here.
            yield return new WaitForSeconds(_as.clip.length + delay);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
