/*
 * Turns this object's collider and renderers on or off whenever Game.MODE changes. It shows the
 * object only when the new mode is listed in VisibleInModes and the running platform's flag allows
 * it. The platform check runs once in Start; Update then reapplies visibility only on a mode
 * change.
 */
using UnityEngine;

public class Visiblator : MonoBehaviour
{
    public bool IgnoreModing = false;

    // Platforms
    public bool Andro = true;
    public bool iOS = true;
    public bool Mac = true;
    public bool PC = true;
    public bool Web = true;
    public bool Win = true;
    public bool Flash = true;

    // Behavior
    public bool UseCollider = true;
    public string VisibleInModes = string.Empty;

    private bool platformAllowed;
    private int LastMODE = -1;

    // Use this for initialization
    void Start()
    {
        // Turns a list like "3, 12" into "*3*12*", so the later lookup for "*3*" matches whole
        // numbers and never the 3 inside 13.
        VisibleInModes = "*" + VisibleInModes.Replace(",", "*").Replace(" ", string.Empty) + "*";

        // Stays false unless a check below finds the current platform with its flag set, so any
        // other platform hides the object in every mode.
        platformAllowed = false;
        if (Application.platform == RuntimePlatform.IPhonePlayer && iOS)
        {
            platformAllowed = true;
        }
        if (Application.platform == RuntimePlatform.Android && Andro)
        {
            platformAllowed = true;
        }
        if (Application.platform == RuntimePlatform.FlashPlayer && Flash)
        {
            platformAllowed = true;
        }
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (Mac)
            {
                platformAllowed = true;
            }
        }
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Win)
            {
                platformAllowed = true;
            }
        }
        if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            if (Web)
            {
                platformAllowed = true;
            }
        }

        // Applies the initial state right away instead of waiting for the first frame; nothing
        // changes while Game.MODE is 0.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.MODE != 0 && LastMODE != Game.MODE)
        {
            // With IgnoreModing set, a change is deferred while Game.moding is positive. LastMODE
            // is left unchanged, so the change is applied on a later frame.
            if (IgnoreModing)
            {
                if (Game.moding > 0f)
                {
                    return;
                }
            }

            LastMODE = Game.MODE;

            if (VisibleInModes.Contains("*" + LastMODE.ToString() + "*") && platformAllowed)
            {
                // collider is used without a null check when UseCollider is set, so such objects
                // need one.
                if (UseCollider)
                {
                    collider.enabled = true;
                }

                if (renderer != null)
                {
                    renderer.enabled = true;
                }

                // GetComponentsInChildren also returns this object's own renderer, so the object
                // and its children end in the same state.
                Renderer[] r = GetComponentsInChildren<Renderer>();
                foreach (Renderer i in r)
                {
                    i.enabled = true;
                }
            }
            else
            {
                if (UseCollider)
                {
                    collider.enabled = false;
                }

                if (renderer != null)
                {
                    renderer.enabled = false;
                }

                Renderer[] r = GetComponentsInChildren<Renderer>();
                foreach (Renderer i in r)
                {
                    i.enabled = false;
                }
            }
        }
    }
}
