using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
    // BARE DECLARATIONS (issue 4) - to be written
    public static void ShowDialog(int type) { throw new NotImplementedException(); }
    public static void ShowHideDialog(bool show) { throw new NotImplementedException(); }
    public static void HideDialog() { throw new NotImplementedException(); }
    public static void UnPauseAudioInObjects(bool pause) { throw new NotImplementedException(); }
}
