using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
    // BARE DECLARATIONS (issue 3) - to be written
    public static string GetSettingValue(string setting, int index) { throw new NotImplementedException(); }
    public static string SetSettingValue(string setting, int index, string value) { throw new NotImplementedException(); }
    public static void LoadSettingsAndStats() { throw new NotImplementedException(); }
    public static void SaveSettingsAndStats() { throw new NotImplementedException(); }
    public static void CalculateSettingsAndStats() { throw new NotImplementedException(); }
}
