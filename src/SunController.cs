/*
 * Runs a day-night cycle of dayLong seconds. Update advances currenDayTime and derives a 0–1 phase
 * that scrolls the sky material, turns the sun and moon axes and keeps the sky sphere under the
 * player. When the phase enters each transition window, Update starts a fade coroutine. Entering
 * night sets MySingletonClass.Instance.isNight and runs FadeNight. Entering day clears it, runs
 * FadeDay and calls nextDay on the DayCounterScript that Start caches.
 */
using UnityEngine;
using System.Collections;

public class SunController : MonoBehaviour
{
    public enum dayState
    {
        sunrise,
        day,
        sunset,
        night
    };

    public float currenDayTime;
    public float dayLong = 600;
    public GameObject sunAxis;
    public GameObject moonAxis;
    public GameObject player;
    public Material material;
    public GameObject skySphere;
    public Light sun;
    public float currenDayTime_dayLong;
    private float sunInitialIntensity;

    public Vector2 offset;
    public bool isfadeDay = false;
    public bool isfadeNight= false;

    dayState state;

    public Color currentColor;

    private DayCounterScript counter;

    public void SetSkyPosition(Vector3 vector)
    {
        skySphere.transform.position = vector;
    }

    // Use this for initialization
    void Start()
    {
        sunInitialIntensity = sun.intensity;
        counter = GetComponent<DayCounterScript>();
    }

    public Vector3 spherepos;
    public Vector3 playerpos;
    public float timer;
    // Update is called once per frame
    void Update()
    {
        if (currenDayTime > dayLong)
        {
            currenDayTime = 0;
        }
        // The phase lies in [0,1): with dayLong 600 and currenDayTime 150 it is 0.25, and at
        // exactly 600 the reset above does not fire but Floor still yields 0.
        currenDayTime_dayLong = currenDayTime / dayLong - Mathf.Floor(currenDayTime / dayLong);
        offset = Vector2.right * currenDayTime_dayLong;
        currenDayTime += Time.deltaTime;

        float t = 1;

        // Phases up to 0.15 and from 0.67 put state back to sunset, which re-arms the night branch
        // for the next cycle.
        if (currenDayTime_dayLong <= 0.15f || currenDayTime_dayLong >= 0.67f)
        {
            t = 1;
            state = dayState.sunset;
        }
        else if (currenDayTime_dayLong <= 0.17f)
        {
            

            // Runs once per cycle in the 0.15–0.17 window, since the increment moves state off
            // sunset. With dayLong 600 that is at 90 s, and the fade waits 1.5 s per step, about
            // 150 s in all.
            if (state == dayState.sunset&& !isfadeNight)
            {
                state++;
                isfadeNight = true;
                MySingletonClass.Instance.isNight = true;
                StartCoroutine(FadeNight(dayLong * 0.15f / 60));
            }
            t = Mathf.Clamp01((currenDayTime_dayLong - 0.25f) * 50);
        }
        else
        if (currenDayTime_dayLong >= 0.65f)
        {
            // Runs once in the 0.65–0.67 window and only after the night branch has run, because
            // it needs state to be night.
            if (state == dayState.night&& !isfadeDay)
            {
                state++;
                isfadeDay = true;
                MySingletonClass.Instance.isNight = false;
                StartCoroutine(FadeDay(dayLong * 0.15f / 60));
                counter.nextDay();
            }
            t =  Mathf.Clamp01(1-(currenDayTime_dayLong - 0.7f))*50;
        }
        playerpos = player.transform.position;
        spherepos = skySphere.transform.position;
        

        // Closes a quarter of the gap to the player's position with y set to 0 each frame: from x
        // 0 toward a player at x 8 it goes to 2, then 3.5.
        skySphere.transform.position = Vector3.Lerp(skySphere.transform.position, playerpos- Vector3.up* playerpos.y, 0.25f);
        material.mainTextureOffset = offset;
        // One full turn about x per cycle, 0.6 degrees per second at dayLong 600, while the moon
        // drifts about y the opposite way from the sun.
        sunAxis.transform.Rotate(360 / dayLong * Time.deltaTime, 60 / dayLong * Time.deltaTime, 0);
        moonAxis.transform.Rotate(360 / dayLong * Time.deltaTime, -60 / dayLong * Time.deltaTime, 0);
    }

   

    public IEnumerator FadeDay(float step)
    {

        float t = 0;
        
        while (t <= 1.0f)
        {
            if (sun.intensity < 1.1)
                sun.intensity+=0.01f;
            yield return new WaitForSeconds(step);
            currentColor = RenderSettings.ambientSkyColor;
            RenderSettings.ambientSkyColor = Color.Lerp(Color.black + Color.white / 20, Color.white, t);
            t +=  0.01f;
        }
        isfadeDay = false;
    }


    public IEnumerator FadeNight(float step)
    {

        float t = 0;

        while (t <= 1.0f)
        {
            // Intensity falls 0.01 per step with no lower limit, about 1 over the whole fade,
            // while FadeDay raises it only while it is below 1.1.
            sun.intensity -= 0.01f;
            yield return new WaitForSeconds(step);
            timer += step;
            currentColor = RenderSettings.ambientSkyColor;
            RenderSettings.ambientSkyColor = Color.Lerp(Color.white, Color.black + Color.white / 20, t);
            t+=  0.01f;
        }
        isfadeNight = false;
    }
}
