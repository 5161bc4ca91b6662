/*
 * Shows a frame-rate readout in the top-left corner: the Start coroutine periodically samples the
 * last frame time into the label string, and OnGUI draws whatever label currently holds.
 */
using UnityEngine;
using System.Collections;

public class FPSDisplay : MonoBehaviour
{
    float count;
    float maxFPS;
    float minFPS;
    float averageFPS;
    string label = "";

    IEnumerator Start()
    {
        GUI.depth = 2;
        while (true) {
            if (Time.timeScale == 1) {
                yield return new WaitForSeconds(0.1f);
                count = (1 / Time.deltaTime);
                // minFPS begins at 0, so the first sample seeds it; otherwise Min would keep it at
                // 0 forever.
                if (minFPS == 0) {
                    minFPS = count;
                }
                minFPS = Mathf.Min(minFPS, count);
                maxFPS = Mathf.Max(maxFPS, count);
                // The average is the midpoint of min and max, so min 30 and max 60 give 45.
                averageFPS = (minFPS + maxFPS) / 2.0f;
                label = " avFPS " + averageFPS.ToString() + " minFPS " + minFPS.ToString() + " maxFPS " + maxFPS.ToString() + " FPS :" + Mathf.Round(count).ToString() + " time " + Time.timeSinceLevelLoad.ToString() + " qual " + QualitySettings.GetQualityLevel();
            }
            else {
                label = "Pause";
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(10, 10, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 50;
        style.normal.textColor = Color.white;
        GUI.Label(rect, label, style);
    }

}
