/*
 * Start creates a RAIN BasicNavigator but keeps it only in a local variable, and Update has no
 * body.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Navigation;

public class TestControlRainScript : MonoBehaviour
{
    void Start()
    {
        BasicNavigator nav = new BasicNavigator();
    }

    void Update()
    {

    }
}
