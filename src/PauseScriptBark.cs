/*
 * Pause menu toggle. Each call flips the panel and sets the time scale to 0 while paused and to 1
 * otherwise. Awake resets the scale to 1, so a scene loaded from the paused state runs.
 */
using UnityEngine;

public class PauseScriptBark : MonoBehaviour
{
    private bool state;
    public GameObject pauseMenuPanel;

    private void Awake()
    {
        Time.timeScale = 1f;
    }

    void Start()
    {
        if (pauseMenuPanel != null)
        {
            pauseMenuPanel.SetActive(state);
        }
        else
        {
            Debug.LogError("Не задана панель меню паузы");
        }

    }

    public void pauseUnPause()
    {
        state = !state;
        pauseMenuPanel.SetActive(state);
        if (state)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }


    }
}
