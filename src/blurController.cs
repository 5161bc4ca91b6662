using UnityEngine;

public class blurController : MonoBehaviour {


    public UnityEngine.UI.Image blurImage;
    Material material;
    float f;
    void Awake()
    {

        material = blurImage.material;
        material.SetFloat("_blurSizeXY", 20);
        f = material.GetFloat("_blurSizeXY");

    }
    void Update () {
	    if(f>0.1f )
        {
            f -= Time.deltaTime * 8;
            material.SetFloat("_blurSizeXY", f);
        }else
        {
            blurImage.gameObject.SetActive(false);
            this.enabled = false;
        }

    }
   
}
