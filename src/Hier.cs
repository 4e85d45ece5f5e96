/*
 * Shows this marker only while its number matches one of Game's three hier numbers and the
 * pack-select or level-select mode is active, except tab 2 without INAPP_COMMUNITY. Its alpha
 * fades in over two seconds of the matching timer and out over the next two.
 */
using UnityEngine;

public class Hier : MonoBehaviour
{
    public int number;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        bool visible = true;

        if (number != Game.hierNumber && number != Game.hierOppNumber && number != Game.hierRndNumber)
        {
            visible = false;
        }

        if (Game.MODE != Game.MODE_PACK_SELECT && Game.MODE != Game.MODE_LEVEL_SELECT)
        {
            visible = false;
        }

        if (Game.MODE == Game.MODE_PACK_SELECT && Game.PackTab == 2 && !Game.INAPP_COMMUNITY)
        {
            visible = false;
        }

        if (visible)
        {
            renderer.enabled = true;

            // When several numbers match, hierOppNumber wins over hierRndNumber, which wins over
            // hierNumber. Alpha is t/2 up to t=2 and falls to 0 by t=4; t=3 gives 0.5, and any t
            // outside (0, 4] gives 0.
            float t = Game.hierTime;

            if (number == Game.hierOppNumber)
            {
                t = Game.hierOppTime;
            }
            else if (number == Game.hierRndNumber)
            {
                t = Game.hierRndTime;
            }

            if (t > 0.0f && t <= 2.0f)
            {
                renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, t / 2.0f));
            }
            else if (t > 2.0f && t <= 4.0f)
            {
                renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 1.0f - (t - 2.0f) / 2.0f));
            }
            else
            {
                renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
            }
        }
        else
        {
            if (renderer.enabled)
            {
                renderer.enabled = false;
            }
        }
    }
}
