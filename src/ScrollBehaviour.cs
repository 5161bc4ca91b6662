using UnityEngine;

public class ScrollBehaviour : MonoBehaviour
{
    // The material number to scroll.
    public int materialIndex;
    // Scroll speed.
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    // Texture name to scroll.
    public string textureName = "_MainTex";
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        // The offset keeps growing while the renderer is hidden, so scrolling resumes further
        // along.
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if (GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
