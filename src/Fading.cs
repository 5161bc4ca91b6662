/*
 * Fades a full-screen texture: OnGUI moves alpha toward 0 or 1 at fadeSpeed per second, in the
 * direction BeginFade last set.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;
    private int drawDepth = -1000;

    private float alpha = 1.0f;

    private int fadeDir = -1;

    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return (fadeSpeed);
    }

    void OnGUI()
    {
        // With fadeSpeed 0.8, alpha goes from 1 to 0 in 1.25 seconds, and Clamp01 then holds it
        // there.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    void OnLevelWasLoaded()
    {
        BeginFade(-1);
    }
}
