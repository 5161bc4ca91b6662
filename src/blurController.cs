/*
 * Fades a UI blur out by lowering its shader's "_blurSizeXY" from 20 each frame, then hides the
 * image and disables itself.
 */
using UnityEngine;

public class blurController : MonoBehaviour {


    public UnityEngine.UI.Image blurImage;
    Material material;
    float blurSize;
    void Awake()
    {

        material = blurImage.material;
        material.SetFloat("_blurSizeXY", 20);
        blurSize = material.GetFloat("_blurSizeXY");

    }
    void Update () {
	    if(blurSize>0.1f )
        {
            // At 8 per second, going from 20 down to 0.1 takes about 2.5 s.
            blurSize -= Time.deltaTime * 8;
            material.SetFloat("_blurSizeXY", blurSize);
        }else
        {
            blurImage.gameObject.SetActive(false);
            this.enabled = false;
        }

    }
   
}
