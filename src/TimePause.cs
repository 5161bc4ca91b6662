using UnityEngine;

/// <summary>
/// Pauses by zeroing the time scale after a short delay, then restores the saved scale.
/// </summary>
public class TimePause : MonoBehaviour, IPausable
{
    private float timeScale;
    public float pauseDelay = 0.3f;

    public void OnUnPause()
    {
        Debug.Log("TestPause.OnUnPause");
        CancelInvoke("StopTime");
        Time.timeScale = timeScale;
    }

    public void OnPause()
    {
        Debug.Log("TestPause.OnPause");
        timeScale = Time.timeScale;
        // Invoke runs on scaled time, so the delay passes before time stops.
        Invoke("StopTime", pauseDelay);
    }

    void StopTime()
    {
        Time.timeScale = 0f;
    }
}
