using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
    // BARE DECLARATION (issue 5) - to be written
    public static void ControlClicked(GameObject control) { throw new NotImplementedException(); }
}
