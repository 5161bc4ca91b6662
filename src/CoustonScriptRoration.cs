/*
 * Spins its object around the Y axis at speed degrees per second and ties a child Light to the
 * singleton's night flag, switching it off by day.
 */
using UnityEngine;



public class CoustonScriptRoration : MonoBehaviour {
    public int speed=30;
    public Light light;
    public bool isMaxIntens = false;

	void Start () {
        
        light = GetComponentInChildren<Light>();
        

    }

    // Update is called once per frame
    void Update()
    {
        if (MySingletonClass.Instance.isNight)
        {
            if (!light.enabled)
            {
                light.enabled = true;
                // Each night the light restarts from zero and gains one intensity unit per second,
                // so it stops rising after about 7.5 seconds.
                light.intensity = 0;
            }
            if (light.intensity <7.5f)
            {

                light.intensity += Time.deltaTime;
            }
        }
        else
        {
            if (light.enabled)
            {
                light.enabled = false;
            }
        }
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
