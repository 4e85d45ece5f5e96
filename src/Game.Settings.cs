using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// The setting strings hold one character per index. An index past the end reads as not set
    /// (an empty string).
    /// </summary>
    public static string GetSettingValue(string setting, int index)
    {
        if (index >= setting.Length)
        {
            return string.Empty;
        }
        return setting.Substring(index, 1);
    }

    /// <summary>
    /// Returns the string with the character at index replaced. A shorter string is padded with
    /// spaces first, which read as not set.
    /// </summary>
    public static string SetSettingValue(string setting, int index, string value)
    {
        setting = setting.PadRight(index + 1);
        return setting.Substring(0, index) + value + setting.Substring(index + 1);
    }

    /// <summary>
    /// Reads every setting and statistic from PlayerPrefs. With nothing saved, music and sound
    /// are on and only the first original level is unlocked ("-" at index 0).
    /// </summary>
    public static void LoadSettingsAndStats()
    {
        SETTING_Sound = (PlayerPrefs.GetInt("SETTING_Sound", 1) == 1);
        SETTING_Music = (PlayerPrefs.GetInt("SETTING_Music", 1) == 1);
        SETTING_Achievements = PlayerPrefs.GetString("SETTING_Achievements", string.Empty);
        SETTING_ORIG_Levels = PlayerPrefs.GetString("SETTING_ORIG_Levels", "-");
        SETTING_Editor_Packs_Count = PlayerPrefs.GetInt("SETTING_Editor_Packs_Count", 0);
        LoadCells("SETTING_Editor_Packs", SETTING_Editor_Packs);
        SETTING_Community_Packs_Count = PlayerPrefs.GetInt("SETTING_Community_Packs_Count", 5);
        LoadCells("SETTING_Community_Packs", SETTING_Community_Packs);
        SETTING_Community_Packs_Rated = PlayerPrefs.GetString("SETTING_Community_Packs_Rated", string.Empty);
        SETTING_Community_Packs_Downloaded = PlayerPrefs.GetString("SETTING_Community_Packs_Downloaded", string.Empty);
        SETTING_PUBLISH_ID = PlayerPrefs.GetInt("SETTING_PUBLISH_ID", 0);

        STAT_LAST_MSG_NUM = PlayerPrefs.GetInt("STAT_LAST_MSG_NUM", 0);
        STAT_LAST_MSG_READ = PlayerPrefs.GetInt("STAT_LAST_MSG_READ", 0);
        STAT_LAST_MSG_CAPTION = PlayerPrefs.GetString("STAT_LAST_MSG_CAPTION", string.Empty);
        STAT_LAST_MSG_TEXT = PlayerPrefs.GetString("STAT_LAST_MSG_TEXT", string.Empty);
        STAT_LAST_MSG_URL = PlayerPrefs.GetString("STAT_LAST_MSG_URL", string.Empty);
        LoadCells("STAT_LAST_TOPCHART", STAT_LAST_TOPCHART);

        STAT_TOTAL_Bugs_Touched = PlayerPrefs.GetInt("STAT_TOTAL_Bugs_Touched", 0);
        STAT_TOTAL_Bugs_Saved = PlayerPrefs.GetInt("STAT_TOTAL_Bugs_Saved", 0);
        STAT_TOTAL_Ruins_Destroyed = PlayerPrefs.GetInt("STAT_TOTAL_Ruins_Destroyed", 0);
        STAT_TOTAL_Gates_Touched = PlayerPrefs.GetInt("STAT_TOTAL_Gates_Touched", 0);
        STAT_TOTAL_Turns_Touched = PlayerPrefs.GetInt("STAT_TOTAL_Turns_Touched", 0);
        STAT_TOTAL_Spheres_Holed = PlayerPrefs.GetInt("STAT_TOTAL_Spheres_Holed", 0);
        STAT_TOTAL_Restarts = PlayerPrefs.GetInt("STAT_TOTAL_Restarts", 0);
        STAT_TOTAL_Pauses = PlayerPrefs.GetInt("STAT_TOTAL_Pauses", 0);
        STAT_TOTAL_Minutes = PlayerPrefs.GetInt("STAT_TOTAL_Minutes", 0);
        STAT_LAST_Minutes = PlayerPrefs.GetInt("STAT_LAST_Minutes", 0);

        CalculateSettingsAndStats();
    }

    public static void SaveSettingsAndStats()
    {
        PlayerPrefs.SetInt("SETTING_Sound", SETTING_Sound ? 1 : 0);
        PlayerPrefs.SetInt("SETTING_Music", SETTING_Music ? 1 : 0);
        PlayerPrefs.SetString("SETTING_Achievements", SETTING_Achievements);
        PlayerPrefs.SetString("SETTING_ORIG_Levels", SETTING_ORIG_Levels);
        PlayerPrefs.SetInt("SETTING_Editor_Packs_Count", SETTING_Editor_Packs_Count);
        SaveCells("SETTING_Editor_Packs", SETTING_Editor_Packs);
        PlayerPrefs.SetInt("SETTING_Community_Packs_Count", SETTING_Community_Packs_Count);
        SaveCells("SETTING_Community_Packs", SETTING_Community_Packs);
        PlayerPrefs.SetString("SETTING_Community_Packs_Rated", SETTING_Community_Packs_Rated);
        PlayerPrefs.SetString("SETTING_Community_Packs_Downloaded", SETTING_Community_Packs_Downloaded);
        PlayerPrefs.SetInt("SETTING_PUBLISH_ID", SETTING_PUBLISH_ID);

        PlayerPrefs.SetInt("STAT_LAST_MSG_NUM", STAT_LAST_MSG_NUM);
        PlayerPrefs.SetInt("STAT_LAST_MSG_READ", STAT_LAST_MSG_READ);
        PlayerPrefs.SetString("STAT_LAST_MSG_CAPTION", STAT_LAST_MSG_CAPTION);
        PlayerPrefs.SetString("STAT_LAST_MSG_TEXT", STAT_LAST_MSG_TEXT);
        PlayerPrefs.SetString("STAT_LAST_MSG_URL", STAT_LAST_MSG_URL);
        SaveCells("STAT_LAST_TOPCHART", STAT_LAST_TOPCHART);

        PlayerPrefs.SetInt("STAT_TOTAL_Bugs_Touched", STAT_TOTAL_Bugs_Touched);
        PlayerPrefs.SetInt("STAT_TOTAL_Bugs_Saved", STAT_TOTAL_Bugs_Saved);
        PlayerPrefs.SetInt("STAT_TOTAL_Ruins_Destroyed", STAT_TOTAL_Ruins_Destroyed);
        PlayerPrefs.SetInt("STAT_TOTAL_Gates_Touched", STAT_TOTAL_Gates_Touched);
        PlayerPrefs.SetInt("STAT_TOTAL_Turns_Touched", STAT_TOTAL_Turns_Touched);
        PlayerPrefs.SetInt("STAT_TOTAL_Spheres_Holed", STAT_TOTAL_Spheres_Holed);
        PlayerPrefs.SetInt("STAT_TOTAL_Restarts", STAT_TOTAL_Restarts);
        PlayerPrefs.SetInt("STAT_TOTAL_Pauses", STAT_TOTAL_Pauses);
        PlayerPrefs.SetInt("STAT_TOTAL_Minutes", STAT_TOTAL_Minutes);
        PlayerPrefs.SetInt("STAT_LAST_Minutes", STAT_LAST_Minutes);

        PlayerPrefs.Save();
        // The totals follow what is saved, such as achievements added since the last load.
        CalculateSettingsAndStats();
    }

    /// <summary>
    /// The cells of an array are kept as one string, row by row, joined by tabs. Cells missing
    /// from the saved string load as empty strings.
    /// </summary>
    private static void SaveCells(string key, Array cells)
    {
        string[] list = new string[cells.Length];
        int i = 0;
        foreach (string cell in cells)
        {
            list[i++] = cell;
        }
        PlayerPrefs.SetString(key, string.Join("\t", list));
    }

    private static void LoadCells(string key, Array cells)
    {
        string[] list = PlayerPrefs.GetString(key, string.Empty).Split('\t');
        int cols = cells.GetLength(cells.Rank - 1);
        for (int i = 0; i < cells.Length; i++)
        {
            string cell = (i < list.Length) ? list[i] : string.Empty;
            if (cells.Rank == 1)
            {
                cells.SetValue(cell, i);
            }
            else
            {
                cells.SetValue(cell, i / cols, i % cols);
            }
        }
    }

    /// <summary>
    /// Totals from the saved level states and achievements. A level rated "4" (solved better than
    /// its author) shows 3 falcons, so it adds 3 falcons and counts as a 1, 2, 3 and 4 falcon
    /// level. Finished community levels ("1") count as finished levels, without falcons.
    /// </summary>
    public static void CalculateSettingsAndStats()
    {
        CALCULATED_Levels_Finished = 0;
        CALCULATED_1Falcon_Levels = 0;
        CALCULATED_2Falcons_Levels = 0;
        CALCULATED_3Falcons_Levels = 0;
        CALCULATED_4Falcons_Levels = 0;
        CALCULATED_TOTAL_FALCONS = 0;
        CALCULATED_TOTAL_ACHIEVS = 0;
        CALCULATED_TOTAL_ACHIEVS_COUNT = 0;

        // The odd slots hold each pack's level count, the even slots get the levels finished.
        int level = 0;
        for (int p = 0; p < CALCULATED_LEVELS_IN_PACK.Length; p += 2)
        {
            CALCULATED_LEVELS_IN_PACK[p] = 0;
            for (int i = 0; i < CALCULATED_LEVELS_IN_PACK[p + 1]; i++, level++)
            {
                string str1 = GetSettingValue(SETTING_ORIG_Levels, level);
                if (str1 != "0" && str1 != "1" && str1 != "2" && str1 != "3" && str1 != "4")
                {
                    continue;
                }
                int stars = Convert.ToInt32(str1);
                CALCULATED_LEVELS_IN_PACK[p]++;
                CALCULATED_Levels_Finished++;
                CALCULATED_TOTAL_FALCONS += Math.Min(stars, 3);
                if (stars >= 1) CALCULATED_1Falcon_Levels++;
                if (stars >= 2) CALCULATED_2Falcons_Levels++;
                if (stars >= 3) CALCULATED_3Falcons_Levels++;
                if (stars >= 4) CALCULATED_4Falcons_Levels++;
            }
        }

        for (int c = 0; c < SETTING_Community_Packs.GetLength(0); c++)
        {
            for (int i = 0; i < 10; i++)
            {
                if (GetSettingValue(SETTING_Community_Packs[c, 3], i) == "1")
                {
                    CALCULATED_Levels_Finished++;
                }
            }
        }

        for (int i = 0; i < TOTAL_Achievements; i++)
        {
            if (GetSettingValue(SETTING_Achievements, i) == "1")
            {
                CALCULATED_TOTAL_ACHIEVS += DATA_Achievement_Points[i];
                CALCULATED_TOTAL_ACHIEVS_COUNT++;
            }
        }
    }
}
