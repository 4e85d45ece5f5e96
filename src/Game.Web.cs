using UnityEngine;
using System.Collections;
using System;

using System.Security.Cryptography;
using System.Text;


public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Lower-case hex MD5 of the UTF-8 text. Every form carries it as myform_hash, built from
    /// "Scarab", the call's key values and the salt, and the server rebuilds it the same way.
    /// </summary>
    private static string Md5Sum(string strToEncrypt)
    {
        byte[] hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));

        string hashString = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += hashBytes[i].ToString("x2");
        }

        return hashString;
    }

    /// <summary>
    /// The platform name sent with every form as myform_ai.
    /// </summary>
    private static string PlatformParam()
    {
        return Application.platform.ToString();
    }

    /// <summary>
    /// Coroutine run from Start: fetches the server's latest message ("NUM|CAPTION|TEXT|URL"). A
    /// number above the last one stored becomes the new inbox message, which lights the inbox
    /// icon; any failure leaves the inbox as it was, without a dialog.
    /// </summary>
    private IEnumerator GetWWWData()
    {
        WWWLoading.renderer.enabled = true;
        WWWLoading.transform.rotation = zeroRotation;

        string hash = Md5Sum("Scarab" + STAT_LAST_MSG_NUM + "SALT_PLACEHOLDER");

        WWWForm form = new WWWForm();
        form.AddField("myform_hash", hash);
        form.AddField("myform_ai", PlatformParam());
        form.AddField("myform_msgnum", STAT_LAST_MSG_NUM);

        WWW w = new WWW(wwwDataServerUrl + "message_st.php", form);

        yield return w;

        WWWLoading.renderer.enabled = false;

        if (w.error != null)
        {
            Debug.Log("message_st.php error: " + w.error);
        }
        else
        {
            Debug.Log("message_st.php response: " + w.text);

            string[] tmp = w.text.Split('|');
            int num;
            if (!w.text.StartsWith("E") && tmp.Length == 4 && int.TryParse(tmp[0], out num))
            {
                wwwDataMsgNum = num;
                wwwDataMsgCaption = tmp[1];
                wwwDataMsgText = tmp[2];
                wwwDataMsgUrl = tmp[3];

                if (wwwDataMsgNum > STAT_LAST_MSG_NUM)
                {
                    STAT_LAST_MSG_NUM = wwwDataMsgNum;
                    STAT_LAST_MSG_CAPTION = wwwDataMsgCaption;
                    STAT_LAST_MSG_TEXT = wwwDataMsgText;
                    STAT_LAST_MSG_URL = wwwDataMsgUrl;
                    SaveSettingsAndStats();
                }
            }
        }
    }

    /// <summary>
    /// Coroutine run by ModeSetting 22: waits SEARCH_DELAY like WWWDownload, sends SearchString
    /// (empty, an author ID or "ID-NUM") and SearchOrder, and fills SEARCH_RESULTS from the reply,
    /// one row per line of seven fields: ID, NUM, name, ratings count, date, downloads, rating.
    /// Column 7 is "1" for a pack that stands in one of the slots. Ends with SetSearch.
    /// </summary>
    private IEnumerator WWWSearch()
    {
        WWWLoading.renderer.enabled = true;
        WWWLoading.transform.rotation = zeroRotation;

        yield return new WaitForSeconds(SEARCH_DELAY);

        string hash = Md5Sum("Scarab" + SearchString + SearchOrder + "SALT_PLACEHOLDER");

        WWWForm form = new WWWForm();
        form.AddField("myform_hash", hash);
        form.AddField("myform_ai", PlatformParam());
        form.AddField("myform_search", SearchString);
        form.AddField("myform_order", SearchOrder);

        WWW w = new WWW(wwwDataServerUrl + "search_st.php", form);

        yield return w;

        WWWLoading.renderer.enabled = false;
        SEARCH_DELAY = 1.0f;
        SEARCH_TOTAL = 0;

        if (w.error != null)
        {
            Debug.Log("search_st.php error: " + w.error);
            SearchStatus = 2;
        }
        else
        {
            Debug.Log("search_st.php response: " + w.text);

            if (w.text.StartsWith("E"))
            {
                SearchStatus = 2;
            }
            else
            {
                string[] rows = w.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // SEARCH_RESULTS holds at most 100 rows.
                for (int i = 0; i < rows.Length && SEARCH_TOTAL < 100; i++)
                {
                    string[] tmp = rows[i].Split(',');
                    if (tmp.Length == 7)
                    {
                        for (int c = 0; c < 7; c++)
                        {
                            SEARCH_RESULTS[SEARCH_TOTAL, c] = tmp[c];
                        }
                        SEARCH_RESULTS[SEARCH_TOTAL, 7] = "0";
                        for (int s = 0; s < SETTING_Community_Packs.GetLength(0); s++)
                        {
                            if (SETTING_Community_Packs[s, 1] == tmp[0] + "-" + tmp[1])
                            {
                                SEARCH_RESULTS[SEARCH_TOTAL, 7] = "1";
                            }
                        }
                        SEARCH_TOTAL++;
                    }
                }
                SearchStatus = (SEARCH_TOTAL > 0) ? 4 : 3;
            }
        }

        SetSearch();
    }

    /// <summary>
    /// Coroutine run for dialog 6: publishes editor pack packSel as a new pack.
    /// </summary>
    private IEnumerator WWWPublish()
    {
        return WWWPublishPack("publish_st.php");
    }

    /// <summary>
    /// Coroutine run for dialog 7: replaces the published levels of editor pack packSel.
    /// </summary>
    private IEnumerator WWWRePublish()
    {
        return WWWPublishPack("republish_st.php");
    }

    /// <summary>
    /// Sends the pack's name, the author ID (0 until the server hands one out), its number
    /// (column 1, "0" if never published) and its ten levels. The reply "ID,NUM" gives the author
    /// ID and the pack number; column 4 then holds the levels as published, which hides the
    /// publish button until they change.
    /// </summary>
    private IEnumerator WWWPublishPack(string page)
    {
        WWWLoading.renderer.enabled = true;
        WWWLoading.transform.rotation = zeroRotation;

        string levels = SETTING_Editor_Packs[packSel - 1, 2];

        // The hash covers the author ID and the pack number, as for downloads.
        string hash = Md5Sum("Scarab" + SETTING_PUBLISH_ID + SETTING_Editor_Packs[packSel - 1, 1] + "SALT_PLACEHOLDER");

        WWWForm form = new WWWForm();
        form.AddField("myform_hash", hash);
        form.AddField("myform_ai", PlatformParam());
        form.AddField("myform_code", SETTING_PUBLISH_ID);
        form.AddField("myform_codenum", SETTING_Editor_Packs[packSel - 1, 1]);
        form.AddField("myform_name", SETTING_Editor_Packs[packSel - 1, 0]);
        form.AddField("myform_levels", levels);

        WWW w = new WWW(wwwDataServerUrl + page, form);

        yield return w;

        WWWLoading.renderer.enabled = false;
        PUBLISHING = false;

        if (w.error != null)
        {
            Debug.Log(page + " error: " + w.error);

            DialogCaption = "Publishing failed";
            DialogText = "Please check your internet connection!";
            ShowDialog(5);
        }
        else
        {
            Debug.Log(page + " response: " + w.text);

            string[] tmp = w.text.Split(',');
            int id;
            if (w.text.StartsWith("E") || tmp.Length != 2 || !int.TryParse(tmp[0], out id))
            {
                DialogCaption = "Publishing failed";
                DialogText = "Please try again later.";
                ShowDialog(5);
            }
            else
            {
                SETTING_PUBLISH_ID = id;
                SETTING_Editor_Packs[packSel - 1, 1] = tmp[1];
                SETTING_Editor_Packs[packSel - 1, 4] = levels;

                // Ucnt: editor packs that are online
                int uc = 0;
                for (int i = 0; i < SETTING_Editor_Packs_Count; i++)
                {
                    if (SETTING_Editor_Packs[i, 1] != "0")
                    {
                        uc++;
                    }
                }

                achievCount = 0;

                if (AchieveNotSet(68) && uc >= 1)
                {
                    AddAchieve(68);
                }
                if (AchieveNotSet(75) && uc >= 2)
                {
                    AddAchieve(75);
                }
                if (AchieveNotSet(76) && uc >= 3)
                {
                    AddAchieve(76);
                }
                if (AchieveNotSet(77) && uc >= 5)
                {
                    AddAchieve(77);
                }
                if (AchieveNotSet(78) && uc >= 7)
                {
                    AddAchieve(78);
                }
                if (AchieveNotSet(79) && uc >= 9)
                {
                    AddAchieve(79);
                }

                if (achievCount > 0)
                {
                    achievTime = -0.4f;
                    achievForce = true;
                }

                SaveSettingsAndStats();
            }
        }

        SetPacks();
    }

    /// <summary>
    /// Coroutine started by the achievements screen's top chart: sends the author ID, the
    /// achievement total and the levels finished, and reads back ten rows of name, achievements
    /// and levels as 30 comma-separated fields into STAT_LAST_TOPCHART.
    /// </summary>
    private IEnumerator WWWTopchart()
    {
        WWWLoading.renderer.enabled = true;
        WWWLoading.transform.rotation = zeroRotation;

        string hash = Md5Sum("Scarab" + SETTING_PUBLISH_ID + CALCULATED_TOTAL_ACHIEVS + CALCULATED_Levels_Finished + "SALT_PLACEHOLDER");

        WWWForm form = new WWWForm();
        form.AddField("myform_hash", hash);
        form.AddField("myform_ai", PlatformParam());
        form.AddField("myform_code", SETTING_PUBLISH_ID);
        form.AddField("myform_achievs", CALCULATED_TOTAL_ACHIEVS);
        form.AddField("myform_levels", CALCULATED_Levels_Finished);

        WWW w = new WWW(wwwDataServerUrl + "topchart_st.php", form);

        yield return w;

        WWWLoading.renderer.enabled = false;

        if (w.error != null)
        {
            Debug.Log("topchart_st.php error: " + w.error);
        }
        else
        {
            Debug.Log("topchart_st.php response: " + w.text);

            string[] tmp = w.text.Split(',');
            if (!w.text.StartsWith("E") && tmp.Length == 30)
            {
                Array.Copy(tmp, STAT_LAST_TOPCHART, 30);

                // The chart is asked for again after 10 minutes or a change of the total.
                TMP_LAST_SCORE_CHECK_VALUE = CALCULATED_TOTAL_ACHIEVS;
                TMP_LAST_SCORE_CHECK_TIME = 0;

                SaveSettingsAndStats();
            }
        }
    }
}
