/*
 * Rotating direction tile: each allowed click turns it 90 degrees over 0.2 seconds and writes its
 * new direction to Game's field as -1 to -4, with -11 while it turns. Dir values 1, 2, 3 and 4
 * rest at z angles 90, 0, 270 and 180, and each turn takes 90 degrees off the angle.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    public int Dir = 4;

    private int FX;
    private int FY;

    private float initZ = 0.0f;
    private float blockprocess = 0.0f;

    // Use this for initialization
    void Start()
    {
        initZ = transform.position.z;

        Game.PositionToTile(transform.position, out FX, out FY);

        // Dir is stepped back one place in the 4→1→2→3 cycle (1 becomes 4, 3 becomes 2), because
        // the tiny blockprocess set below makes the first Update advance it once. That lands it on
        // the configured value with its field code: a configured Dir of 3 ends as field -3 at 270
        // degrees.
        Dir--; // 1..4 -> 0..3
        if (Dir == 0)
        {
            Dir = 4;
        }

        blockprocess = 0.001f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.IgnoreUpdate())
        {
            return;
        }

        if (blockprocess > 0.0f)
        {
            Game.SetField(FX, FY, -11);

            transform.rotation = new Quaternion(0f, 0f, 0f, 0f);

            Vector3 angles = transform.localEulerAngles;

            float start = 0f;
            if (Dir == 1) start = 90.0f;
            else if (Dir == 2) start = 0.0f;
            else if (Dir == 3) start = 270.0f;
            else if (Dir == 4) start = +180.0f;

            // The turn runs from start to start-90 as blockprocess falls from 1 to 0. LerpAngle
            // takes the short way, so a turn from 0 to -90 passes through 315.
            float target = start - 90.0f;

            angles.z = Mathf.LerpAngle(start, target, 1.0f - blockprocess);

            // At 5 per second a turn lasts 0.2 seconds; the branch below then advances Dir and
            // sets the exact resting angle.
            blockprocess -= Time.deltaTime * 5f;
            if (blockprocess <= 0f)
            {
                if (Dir == 4)
                {
                    Dir = 1;
                    Game.SetField(FX, FY, -1);
                    angles.z = 90.0f;
                }
                else if (Dir == 1)
                {
                    Dir = 2;
                    Game.SetField(FX, FY, -2);
                    angles.z = 0.0f;
                }
                else if (Dir == 2)
                {
                    Dir = 3;
                    Game.SetField(FX, FY, -3);
                    angles.z = 270.0f;
                }
                else if (Dir == 3)
                {
                    Dir = 4;
                    Game.SetField(FX, FY, -4);
                    angles.z = 180;
                }

                blockprocess = 0.0f;
            }
        
            transform.localEulerAngles = angles;

            Vector3 pos = transform.position;
            pos.z = initZ;

            // Only while turning is the switch raised to z 96 and its colour dimmed. The grey
            // level is 0.75 + |0.5 - blockprocess|/2: 1.0 at the ends, 0.75 halfway and 0.9 at
            // 0.8.
            if (blockprocess > 0.0f)
            {
                pos.z = 96f;

                Color c = new Color(
                    0.75f + Mathf.Abs(0.5f - blockprocess) / 2f,
                    0.75f + Mathf.Abs(0.5f - blockprocess) / 2f,
                    0.75f + Mathf.Abs(0.5f - blockprocess) / 2f, 1f);

                renderer.material.color = c;
            }

            transform.position = pos;
        }
    }

    void OnMouseDown()
    {
        if (Game.IgnoreMousedown())
        {
            return;
        }

        Game.lastTouched = this.gameObject;

        // Clicks during a turn, or while the tile's mask is below -4, are ignored.
        if (blockprocess != 0 || Game.Mask(FX, FY) < -4)
        {
            return;
        }

        blockprocess = 1f;

        if (Game.SETTING_Sound)
        {
            audio.Play();
        }

        Game.TotalTouches++;
        Game.TotalTurns++;
    }

    void OnMouseOver()
    {
        if (Input.GetMouseButton(0) && Game.lastTouched != this.gameObject)
        {
            OnMouseDown();
        }
    }
}
