using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
    // BARE DECLARATION (issue 6) - to be written
    public static void SelectTile(int x, int y) { throw new NotImplementedException(); }
}
