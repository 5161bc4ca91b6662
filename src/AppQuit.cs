/*
 * Logs a message and quits the application when OnQuit is called.
 */
using UnityEngine;

public class AppQuit : MonoBehaviour, IQuittable
{
    public void OnQuit()
    {
        Debug.Log("AppQuit.Quit");
        Application.Quit();
    }
}
