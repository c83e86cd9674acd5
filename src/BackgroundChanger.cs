/*
 * Applies the saved background once per request. Another script sets the static bgChange to 1. The
 * next Update then shows the mountain for Global.bgID 1 or the forest for 2, or hides both for 0,
 * and clears the flag so the switch does not repeat every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundChanger : MonoBehaviour
{
    public GameObject mountain;
    public GameObject forest;
    public GameObject dMusic;
    public static int bgChange = 0;

    // Update is called once per frame
    void Update()
    {
        if (Global.bgID == 1 && bgChange == 1 )
        {
            bgChange = 0;
            // Both decorated backgrounds turn off dMusic; id 0 leaves it as it is.
            dMusic.SetActive(false);
            mountain.SetActive(true);
        }
        else if (Global.bgID == 2 && bgChange == 1)
        {
            bgChange = 0;
            dMusic.SetActive(false);
            forest.SetActive(true);
        } else if(Global.bgID == 0 && bgChange == 1)
        {
            bgChange = 0;
            mountain.SetActive(false);
            forest.SetActive(false);
        }
    }
    private IEnumerator WaitTrig()
    {
        yield return new WaitForSecondsRealtime(2);
    }
}
