/*
 * Moves a ball across a grid of 4-unit tiles, tracks which tile it occupies and handles its fall
 * into a hole. Each Update derives the tile (FX, FY) and the offset to that tile's center (CX,
 * CY), and marks the tile -99 in Game's mask while the ball is out of a hole. It then either lets
 * the ball coast at the velocity last recorded by Move or snaps it to a tile center. Reaching a
 * field cell of -15 releases any attached Bug, sinks the ball and runs a one-time fall with a
 * colour fade and sound.
 */
using UnityEngine;

public class Sphere : MonoBehaviour
{
    public GameObject ball;
    public GameObject shadow;

    private int FX;
    private int FY;

    private float RX;
    private float RY;
    private float CX;
    private float CY;
    private float centerTolerance = 0.1f;

    private float lastDX;
    private float lastDY;
    private float lastTime;

    private float holing = -1f;

    private GameObject attachedBug = null;
    private Bug attachedBugScript = null;

    private bool inCenter = false;
    private bool inHole = false;
    private int holingX;
    private int holingY;

    private float audioOff = 0.0f;
    private AudioSource audioRolling;
    private AudioSource audioFalling;
    private bool audioRollingPaused = false;
    private bool audioFallingPaused = false;

    // Use this for initialization
    void Start()
    {
        // Requires two AudioSources: index 0 for rolling and index 1 for falling.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        audioRolling = audioSources[0];
        audioFalling = audioSources[1];
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.IgnoreUpdate())
        {
            return;
        }

        RX = transform.position.x;
        RY = transform.position.y;

        // Adding 2 before flooring rounds to the nearest tile, whose center is FX*4-10 in x and
        // FY*4-14 in y. With RX 2.05, FX is floor(14.05/4) = 3, the center is 2 and CX is -0.05,
        // inside the 0.1 tolerance. CX is positive when the ball's x is below the center.
        FX = (int)Mathf.Floor((RX + 10f + 2f) / 4f);
        FY = (int)Mathf.Floor((RY + 14f + 2f) / 4f);

        CX = FX * 4f - 10f - RX;
        CY = FY * 4f - 14f - RY;

        inCenter = (Mathf.Abs(CX) < centerTolerance && Mathf.Abs(CY) < centerTolerance);

        if (attachedBug != null)
        {
            attachedBugScript.MaskAttachedSphere();
        }

        if (!inHole)
        {
            Game.SetMask(FX, FY, -99);
        }

        // holing counts down from 0.4 once the ball has dropped. holing*2.5 runs from 1 to 0, so
        // the colour blends from the second set of values to the first over 0.4 seconds and then
        // stays there.
        if (inHole && holing > 0.0f)
        {
            Color c = new Color(
                Mathf.Lerp(0.3046875f, 0.38671875f, holing * 2.5f),
                Mathf.Lerp(0.26171875f, 0.2890625f, holing * 2.5f),
                Mathf.Lerp(0.18359375f, 0.11328125f, holing * 2.5f), 1.0f);

            ball.renderer.material.color = c;

            holing -= Time.deltaTime;

            if (holing < 0f)
            {
                holing = 0.0f;
            }
        }

        // Triggered once per hole: the cell becomes 15, the mask is cleared, the ball moves 6
        // units in z and any bug is released. holingX and holingY remember the hole's tile.
        if (Game.Field(FX, FY) == -15 && !inHole)
        {
            inHole = true;

            Game.SetField(FX, FY, 15);
            Game.SetMask(FX, FY, 0);

            if (attachedBug != null)
            {
                attachedBugScript.ResetMaskSphere();
            }

            holingX = FX;
            holingY = FY;

            transform.Translate(0f, 0f, 6f);

            Detach();
        }

        // A ball in a hole is pulled back to the hole's center whenever it reads a different tile.
        if (inHole)
        {
            if (FX != holingX || FY != holingY)
            {
                Vector3 p = transform.position;

                p.x = holingX * 4f - 10f;
                p.y = holingY * 4f - 14f;

                transform.position = p;

                inCenter = true;
            }
        }

        if (!inCenter)
        {
            #region NOT_IN_CENTER

            // While a bug is attached, holingX and holingY also track the current tile. After
            // release, a ball that has crossed into another tile snaps back to that stored tile's
            // center. Otherwise it keeps moving at its last velocity until it reaches its tile's
            // center.
            if (attachedBug != null)
            {
                holingX = FX;
                holingY = FY;
            }
            else if (FX != holingX || FY != holingY)
            {
                Vector3 p = transform.position;

                p.x = holingX * 4f - 10f;
                p.y = holingY * 4f - 14f;

                transform.position = p;

                inCenter = true;
            }
            else
            {
                // Turns the last recorded step into a rate and rescales it to this frame: a step
                // of 0.2 recorded over 0.02 s moves 0.16 in a 0.016 s frame.
                float vx = lastDX / lastTime * Time.deltaTime;
                float vy = lastDY / lastTime * Time.deltaTime;

                transform.Translate(vx, vy, 0);
                Move(vx, vy, true);
            }

            #endregion
        }
        else if (inHole && holing == -1f)
        {
            #region HOLE

            // Setting holing to 0.4 leaves the -1 state, so this block runs only once per fall.
            holing = 0.4f;

            // Hole-alignment
            Move(0.00001f, 0f, true);
            Move(0f, 0.00001f, true);

            // The two tiny Move calls snap each axis to the grid; the exact hole center is then
            // set directly.
            Vector3 p = transform.position;

            p.x = holingX * 4f - 10f;
            p.y = holingY * 4f - 14f;

            transform.position = p;

            Game.SetMask(FX, FY, 0);

            shadow.renderer.enabled = false;

            // audioOff is cleared because the Move calls above just set it; falling replaces
            // rolling.
            if (Game.SETTING_Sound)
            {
                audioOff = 0.0f;

                if (audioRolling.isPlaying)
                {
                    audioRolling.Stop();
                }

                audioFalling.Play();
            }

            Game.TotalSpheres++;

            #endregion
        }

        // Move sets audioOff to 0.1 on every call, so the rolling sound stops about 0.1 seconds
        // after the last Move.
        if (audioOff > 0.0f)
        {
            audioOff -= 1f * Time.deltaTime;
            if (audioOff <= 0.0f)
            {
                if (Game.SETTING_Sound)
                {
                    if (audioRolling.isPlaying)
                    {
                        audioRolling.Stop();
                    }
                }
            }
        }
    }

    public bool IsInXCenter()
    {
        return Mathf.Abs(CX) < centerTolerance;
    }

    public bool IsInYCenter()
    {
        return Mathf.Abs(CY) < centerTolerance;
    }

    /// <summary>
    /// Together the two tests hold whenever CX &gt; -0.1, meaning x is at most 0.1 above the tile
    /// center. Example: with center 2 and x 1.5, CX is 0.5, so this returns true and
    /// IsInXCenterOrBefore, which needs CX &lt; 0.1, returns false.
    /// </summary>
    public bool IsInXCenterOrAfter()
    {
        return (Mathf.Abs(CX) < centerTolerance || CX > 0f - centerTolerance);
    }

    public bool IsInXCenterOrBefore()
    {
        return (Mathf.Abs(CX) < centerTolerance || CX < 0f + centerTolerance);
    }

    public bool IsInYCenterOrAfter()
    {
        return (Mathf.Abs(CY) < centerTolerance || CY > 0f - centerTolerance);
    }

    public bool IsInYCenterOrBefore()
    {
        return (Mathf.Abs(CY) < centerTolerance || CY < 0f + centerTolerance);
    }

    /// <summary>
    /// True only for a ball on the given tile that has no bug attached and is not in a hole.
    /// </summary>
    public bool IsFreeAtPosition(int fx, int fy)
    {
        return (attachedBug == null && fx == FX && fy == FY && !inHole);
    }

    /// <summary>
    /// The object must carry a Bug component, since Update and Detach call it without a null check.
    /// </summary>
    public void Attach(GameObject go)
    {
        attachedBug = go;
        attachedBugScript = attachedBug.GetComponent<Bug>();
    }

    /// <summary>
    /// Tells the bug to let go before clearing both references. With nothing attached, it does
    /// nothing.
    /// </summary>
    public void Detach()
    {
        if (attachedBug != null)
        {
            attachedBugScript.DetachSphere();
            attachedBugScript = null;
            attachedBug = null;
        }
    }

    /// <summary>
    /// A move along one axis with center set first snaps the other axis to the nearest center, of
    /// the form 4k-2 (x 1.7 becomes 2), so the ball stays on grid lines. Any nonzero step is
    /// recorded with this frame's deltaTime for the coasting in Update.
    /// </summary>
    public void Move(float dx, float dy, bool center)
    {
        if (dx == 0f && dy != 0f)
        {
            if (center && !IsInXCenter())
            {
                Vector3 p = transform.position;
                p.x = (Mathf.Round((p.x + 2) / 4)) * 4 - 2;
                transform.position = p;
            }
        }

        if (dy == 0f && dx != 0f)
        {
            if (center && !IsInYCenter())
            {
                Vector3 p = transform.position;
                p.y = (Mathf.Round((p.y + 2) / 4)) * 4 - 2;
                transform.position = p;
            }
        }

        if (dx != 0f || dy != 0f)
        {
            lastDX = dx;
            lastDY = dy;
            lastTime = Time.deltaTime;
        }

        audioOff = 0.1f;

        // Only one axis turns the ball, at 40 degrees per unit: dx 0.1 rotates it -4 degrees about
        // up. dy is used only when dx is zero.
        if (dx != 0f)
        {
            ball.transform.Rotate(Vector3.up * (0f - 40f) * dx);

            if (Game.SETTING_Sound && !audioRolling.isPlaying)
            {
                audioRolling.Play();
            }
        }
        else if (dy != 0f)
        {
            ball.transform.Rotate(Vector3.right * (0f + 40f) * dy);

            if (Game.SETTING_Sound && !audioRolling.isPlaying)
            {
                audioRolling.Play();
            }
        }
    }

    /// <summary>
    /// Remembers which sources were playing so AudioUnpause restarts only those; AudioUnpause then
    /// resets both flags.
    /// </summary>
    public void AudioPause()
    {
        if (audioRolling.isPlaying)
        {
            audioRollingPaused = true;
            audioRolling.Pause();
        }

        if (audioFalling.isPlaying)
        {
            audioFallingPaused = true;
            audioFalling.Pause();
        }
    }

    public void AudioUnpause()
    {
        if (audioRollingPaused)
        {
            audioRolling.Play();
        }

        if (audioFallingPaused)
        {
            audioFalling.Play();
        }

        audioRollingPaused = false;
        audioFallingPaused = false;
    }
}
