/*
 * Animates a two-state gate tile and keeps its cell in Game's field up to date. Start records the
 * tile and arms a tiny animation pass that lands the gate in its configured state. Each click that
 * Game and the mask allow starts a 0.2-second pass in Update, which steps a texture offset and a
 * depth through eight frames. The cell is marked -10 while the gate moves, then -5 when it ends
 * blocking or 5 when it ends open.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    private int FX;
    private int FY;

    private Vector2 offset;

    private float initZ;
    private float blockprocess = 0.0f;

    private AudioSource audioUp;
    private AudioSource audioDown;

    public bool Blocking = true;

    // Use this for initialization
    void Start()
    {
        // Needs at least two AudioSource components. Index 0 plays when a click starts moving an
        // open gate, and index 1 plays when it starts moving a blocking one.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        audioUp = audioSources[0];
        audioDown = audioSources[1];

        offset = new Vector2(0, 0.625f);

        initZ = transform.position.z;

        // The final depth is initZ when blocking and initZ + 16 when open. Lowering initZ by 16
        // for a gate placed open makes its scene depth its open depth.
        if (!Blocking)
        {
            initZ -= 16.0f;
        }

        Game.PositionToTile(transform.position, out FX, out FY);

        // Blocking is inverted and blockprocess is set just above zero, so the first Update runs a
        // single finishing step. That step flips Blocking back, writes -5 or 5 to the field and
        // sets the final frame and depth.
        Blocking = !Blocking;

        blockprocess = 0.001f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.IgnoreUpdate())
        {
            return;
        }

        if (blockprocess > 0)
        {
            float zos = 0.0f;

            // While Blocking is still true, the gate is moving from blocking to open: the offset
            // steps down from 0.875 and zos from 7 toward 0. The other branch runs the reverse.
            // For example, blockprocess 0.65 here gives offset 0.75 and zos 6, putting the gate at
            // initZ + 4.
            if (Blocking)
            {
                if (blockprocess > 0.7)
                {
                    offset.x = 0.875f;
                    zos = 7.0f;
                }
                else if (blockprocess > 0.6)
                {
                    offset.x = 0.75f;
                    zos = 6.0f;
                }
                else if (blockprocess > 0.5)
                {
                    offset.x = 0.625f;
                    zos = 5.0f;
                }
                else if (blockprocess > 0.4)
                {
                    offset.x = 0.5f;
                    zos = 4.0f;
                }
                else if (blockprocess > 0.3)
                {
                    offset.x = 0.375f;
                    zos = 3.0f;
                }
                else if (blockprocess > 0.2)
                {
                    offset.x = 0.25f;
                    zos = 2.0f;
                }
                else if (blockprocess > 0.1)
                {
                    offset.x = 0.125f;
                    zos = 1.0f;
                }
                else
                {
                    zos = 0.0f;
                }
            }
            else
            {
                if (blockprocess > 0.7)
                {
                    offset.x = 0f;
                    zos = 1.0f;
                }
                else if (blockprocess > 0.6)
                {
                    offset.x = 0.125f;
                    zos = 2.0f;
                }
                else if (blockprocess > 0.5)
                {
                    offset.x = 0.25f;
                    zos = 3.0f;
                }
                else if (blockprocess > 0.4)
                {
                    offset.x = 0.375f;
                    zos = 4.0f;
                }
                else if (blockprocess > 0.3)
                {
                    offset.x = 0.5f;
                    zos = 5.0f;
                }
                else if (blockprocess > 0.2)
                {
                    offset.x = 0.625f;
                    zos = 6.0f;
                }
                else if (blockprocess > 0.1)
                {
                    offset.x = 0.75f;
                    zos = 7.0f;
                }
                else
                {
                    zos = 8.0f;
                }
            }

            Game.SetField(FX, FY, -10);
            // At 4 per second, a pass started at 0.8 lasts 0.2 seconds.
            blockprocess -= Time.deltaTime * 4f;

            // On the last frame the state flips, and the resting frame overrides whatever the step
            // above chose.
            if (blockprocess <= 0.0f)
            {
                blockprocess = 0.0f;
                Blocking = !Blocking;

                if (Blocking)
                {
                    Game.SetField(FX, FY, -5);
                    offset.x = 0.875f;
                    zos = 8.0f;
                }
                else
                {
                    Game.SetField(FX, FY, 5);
                    offset.x = 0f;
                    zos = 0.0f;
                }
            }

            Vector3 pos = transform.position;
            pos.z = initZ + (8.0f - zos) * 2.0f;
            transform.position = pos;

            renderer.material.SetTextureOffset("_MainTex", offset);
        }
    }

    void OnMouseDown()
    {
        if (Game.IgnoreMousedown())
        {
            return;
        }

        Game.lastTouched = this.gameObject;

        // Clicks during a pass are ignored, as are clicks while the tile's mask is below -5.
        if (blockprocess != 0.0f || Game.Mask(FX, FY) < -5)
        {
            return;
        }

        blockprocess = 0.8f;

        if (Game.SETTING_Sound)
        {
            if (Blocking)
            {
                audioDown.Play();
            }
            else
            {
                audioUp.Play();
            }
        }

        Game.TotalTouches++;
        Game.TotalGates++;
    }

    /// <summary>
    /// Lets a button held while dragging across several gates toggle each one once. lastTouched
    /// stops the same gate retriggering every frame until another object is touched or TouchControl
    /// clears it on release.
    /// </summary>
    void OnMouseOver()
    {
        if (Input.GetMouseButton(0) && Game.lastTouched != this.gameObject)
        {
            OnMouseDown();
        }
    }
}
