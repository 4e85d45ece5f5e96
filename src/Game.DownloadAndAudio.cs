/*
 * Runs the two community-pack network requests as coroutines and drives the game's looping music.
 * WWWDownload and WWWRating each show the WWWLoading indicator and POST a form with an MD5 hash to
 * a script under wwwDataServerUrl. On success they update row packSel-1 of SETTING_Community_Packs
 * and the star-delimited SETTING_Community_Packs_Downloaded or SETTING_Community_Packs_Rated
 * string, check count-based achievements and save settings. Both hide the indicator and clear
 * their busy flag (DOWNLOADING, RATING) once the reply arrives, and both end by calling SetSearch
 * or SetPacks whatever the outcome. PlayNextTrack advances the shared audioStatus, and
 * PlayGameAudio makes the four audio sources match it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using System.Security.Cryptography;


public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Coroutine that reads DownloadPackID and DownloadPackNum, which must be set beforehand. It
    /// writes its result into row packSel-1, so packSel must be 1 or more.
    /// </summary>
    private IEnumerator WWWDownload()
    {
        WWWLoading.renderer.enabled = true;
        WWWLoading.transform.rotation = zeroRotation;

        // The wait comes before the request. SEARCH_DELAY is set back to 1.0 once the reply is in,
        // whatever value the caller chose.
        yield return new WaitForSeconds(SEARCH_DELAY);

        // The digest covers "Scarab", the pack ID, the pack number and a fixed trailing string,
        // concatenated in that order.
        string hash = Md5Sum("Scarab" + DownloadPackID + DownloadPackNum + "SALT_PLACEHOLDER");

        WWWForm form = new WWWForm();
        form.AddField("myform_hash", hash);
        form.AddField("myform_ai", PlatformParam());
        form.AddField("myform_code", DownloadPackID);
        form.AddField("myform_codenum", DownloadPackNum);

        // myform_dow is 0 when this exact "*ID-num*" entry is already in the downloaded list and 1
        // otherwise. The enclosing stars stop, for example, "A-1" from matching inside "AA-12".
        if (SETTING_Community_Packs_Downloaded.Contains("*" + DownloadPackID + "-" + DownloadPackNum + "*"))
        {
            form.AddField("myform_dow", "0");
        }
        else
        {
            form.AddField("myform_dow", "1");
        }

        WWW w = new WWW(wwwDataServerUrl + "download_st.php", form);

        yield return w;

        WWWLoading.renderer.enabled = false;
        // The busy flag and the delay are reset before the reply is inspected, so they are cleared
        // on failure as well as on success.
        DOWNLOADING = false;
        SEARCH_DELAY = 1.0f;

        if (w.error != null)
        {
            Debug.Log("download_st.php error: " + w.error);

            DialogCaption = "Download failed";
            DialogText = "Please check your internet connection!";
            ShowDialog(5);
        }
        else
        {
            Debug.Log("download_st.php response: " + w.text);

            // A valid reply has exactly seven comma-separated fields and does not begin with E.
            // Fields 0 and 1 form the pack code, 2 is the author, 3 is the name and 4 goes to
            // column 5.
            string[] tmp = w.text.Split(',');
            int cnt = tmp.Length;
            if (w.text.StartsWith("E") || cnt != 7)
            {
                DialogCaption = "Download failed";
                DialogText = "Please try again later.";
                ShowDialog(5);
            }
            else
            {
                SETTING_Community_Packs[packSel - 1, 0] = tmp[2]; // Author
                SETTING_Community_Packs[packSel - 1, 1] = tmp[0] + "-" + tmp[1]; // Code (ID)
                SETTING_Community_Packs[packSel - 1, 2] = tmp[3]; // Name
                // Columns 3 to 5 are cleared first so nothing from the row's previous pack
                // survives. Column 4 is refilled only from a valid stored rating.
                SETTING_Community_Packs[packSel - 1, 3] = string.Empty;
                SETTING_Community_Packs[packSel - 1, 4] = string.Empty;
                SETTING_Community_Packs[packSel - 1, 5] = string.Empty;

                // Rated entries have the form "*ID-num*=N*". The substring index skips the leading
                // star, the ID, the dash, the number and the "*=" pair to land on the star digit:
                // for "*AB-7*=4*" at p 0 it is 0+1+2+1+1+2 = 7, which is the '4'.
                int p = SETTING_Community_Packs_Rated.IndexOf("*" + tmp[0] + "-" + tmp[1] + "*");
                if (p >= 0)
                {
                    // An index past the end or a character that is not a digit throws, and the
                    // empty catch leaves column 4 empty. Digits outside 1 to 5 are dropped the
                    // same way.
                    try
                    {
                        int stars = Convert.ToInt32(SETTING_Community_Packs_Rated.Substring(p + 1 + tmp[0].Length + 1 + tmp[1].Length + 2, 1));
                        if (stars >= 1 && stars <= 5)
                        {
                            SETTING_Community_Packs[packSel - 1, 4] = stars.ToString();
                        }
                    }
                    catch { }
                }

                SETTING_Community_Packs[packSel - 1, 5] = tmp[4];

                // The pack is appended and the achievements are checked only on its first
                // download; repeat downloads go straight to saving.
                p = SETTING_Community_Packs_Downloaded.IndexOf("*" + tmp[0] + "-" + tmp[1] + "*");
                if (p < 0)
                {
                    // An empty list gets a leading star so every entry is framed by stars on both
                    // sides, as the lookups require.
                    if (SETTING_Community_Packs_Downloaded == string.Empty)
                    {
                        SETTING_Community_Packs_Downloaded = "*";
                    }

                    SETTING_Community_Packs_Downloaded += tmp[0] + "-" + tmp[1] + "*";

                    // Dcnt
                    int dc = 0;
                    // Counting starts at index 1 to skip the leading star, so each entry adds
                    // exactly one: "*A-1*B-2*" gives 2.
                    for (int i = 1; i < SETTING_Community_Packs_Downloaded.Length; i++)
                    {
                        if (SETTING_Community_Packs_Downloaded[i] == '*')
                        {
                            dc++;
                        }
                    }

                    // achievCount is zeroed so the test after the thresholds reflects only this
                    // pass. Thresholds 1, 2, 4, 8, 16 and 32 are checked independently, so a count
                    // that passes several calls AddAchieve for each one not yet set.
                    achievCount = 0;

                    if (AchieveNotSet(67) && dc >= 1)
                    {
                        AddAchieve(67);
                    }
                    if (AchieveNotSet(70) && dc >= 2)
                    {
                        AddAchieve(70);
                    }
                    if (AchieveNotSet(71) && dc >= 4)
                    {
                        AddAchieve(71);
                    }
                    if (AchieveNotSet(72) && dc >= 8)
                    {
                        AddAchieve(72);
                    }
                    if (AchieveNotSet(73) && dc >= 16)
                    {
                        AddAchieve(73);
                    }
                    if (AchieveNotSet(74) && dc >= 32)
                    {
                        AddAchieve(74);
                    }

                    if (achievCount > 0)
                    {
                        achievTime = -0.4f;
                        achievForce = true;
                    }
                }

                // Runs after every successful reply, including repeat downloads.
                SaveSettingsAndStats();

                // A SearchStatus of 1 is kept; any other value is reset to 0.
                if (SearchStatus != 1)
                {
                    SearchStatus = 0;
                }

                ModeSetting = 8;
                moding = 0.01f;
            }
        }

        // Runs after success and after either failure path.
        SetSearch();
    }

    /// <summary>
    /// Coroutine that sends RatingStars for the pack in row packSel-1. The code in column 1 must
    /// have the form ID-num, because the first two parts of the split become the code fields.
    /// </summary>
    private IEnumerator WWWRating()
    {
        WWWLoading.renderer.enabled = true;
        WWWLoading.transform.rotation = zeroRotation;

        string[] tn = SETTING_Community_Packs[packSel - 1, 1].Split('-');

        // The hash covers "Scarab", the star count, the ID and the fixed string. The pack number
        // is sent but not hashed.
        string hash = Md5Sum("Scarab" + RatingStars.ToString() + tn[0] + "SALT_PLACEHOLDER");

        WWWForm form = new WWWForm();
        form.AddField("myform_hash", hash);
        form.AddField("myform_ai", PlatformParam());
        form.AddField("myform_code", tn[0]);
        form.AddField("myform_codenum", tn[1]);
        form.AddField("myform_rating", RatingStars);

        WWW w = new WWW(wwwDataServerUrl + "rating_st.php", form);

        yield return w;

        WWWLoading.renderer.enabled = false;
        RATING = false;

        if (w.error != null)
        {
            Debug.Log("rating_st.php error: " + w.error);

            DialogCaption = "Rating failed";
            DialogText = "Please check your internet connection!";
            ShowDialog(5);
        }
        else
        {
            Debug.Log("rating_st.php response: " + w.text);

            // Only the exact reply OK counts as success. Anything else, including OK with trailing
            // whitespace, shows the retry dialog.
            if (w.text != "OK")
            {
                DialogCaption = "Rating failed";
                DialogText = "Please try again later.";
                ShowDialog(5);
            }
            else
            {
                // The table cell takes the new stars even for a pack rated before. In that case
                // the stored string keeps its old entry and no achievement check runs.
                SETTING_Community_Packs[packSel - 1, 4] = RatingStars.ToString();

                int p = SETTING_Community_Packs_Rated.IndexOf("*" + SETTING_Community_Packs[packSel - 1, 1] + "*");
                if (p < 0)
                {
                    if (SETTING_Community_Packs_Rated == string.Empty)
                    {
                        SETTING_Community_Packs_Rated = "*";
                    }

                    // Appends "ID-num*=N*" after the existing trailing star. With RatingStars 4,
                    // "*" becomes "*AB-7*=4*", the format the lookup in WWWDownload reads.
                    SETTING_Community_Packs_Rated += SETTING_Community_Packs[packSel - 1, 1] + "*=" + RatingStars.ToString() + "*";

                    // Rcnt
                    int rc = 0;
                    // Each rated entry adds two stars after the leading one, hence the halving:
                    // "*A-1*=4*B-2*=5*" counts 4 and gives 2.
                    for (int i = 1; i < SETTING_Community_Packs_Rated.Length; i++)
                    {
                        if (SETTING_Community_Packs_Rated[i] == '*')
                        {
                            rc++;
                        }
                    }
                    rc /= 2;

                    achievCount = 0;

                    if (AchieveNotSet(69) && rc >= 1)
                    {
                        AddAchieve(69);
                    }
                    if (AchieveNotSet(80) && rc >= 2)
                    {
                        AddAchieve(80);
                    }
                    if (AchieveNotSet(81) && rc >= 4)
                    {
                        AddAchieve(81);
                    }
                    if (AchieveNotSet(82) && rc >= 8)
                    {
                        AddAchieve(82);
                    }
                    if (AchieveNotSet(83) && rc >= 16)
                    {
                        AddAchieve(83);
                    }
                    if (AchieveNotSet(84) && rc >= 32)
                    {
                        AddAchieve(84);
                    }

                    if (achievCount > 0)
                    {
                        achievTime = -0.02f;
                        achievForce = true;
                    }
                }

                SaveSettingsAndStats();

                // RatingStars returns to 0 only on success, so a failed attempt keeps the chosen
                // value.
                RatingStars = 0;
            }
        }

        SetPacks();
    }

    /// <summary>
    /// audioStatus 0, 2 and 4 play the ambient loop; 1, 3 and 5 play track 0, 1 and 2 and silence
    /// the ambient. Sources already playing are left running rather than restarted, and every
    /// source that doesn't match the status is stopped. With music off all four stop.
    /// </summary>
    public static void PlayGameAudio()
    {
        if (!SETTING_Music)
        {
            audioGameAmbient.Stop();
            audioGameTrack0.Stop();
            audioGameTrack1.Stop();
            audioGameTrack2.Stop();
        }
        else
        {
            if (audioStatus == 0 || audioStatus == 2 || audioStatus == 4)
            {
                if (!audioGameAmbient.isPlaying)
                {
                    audioGameAmbient.Play();
                }
            }
            if (audioStatus == 1 && !audioGameTrack0.isPlaying)
            {
                audioGameTrack0.Play();
            }
            else if (audioStatus == 3 && !audioGameTrack1.isPlaying)
            {
                audioGameTrack1.Play();
            }
            else if (audioStatus == 5 && !audioGameTrack2.isPlaying)
            {
                audioGameTrack2.Play();
            }

            if (audioStatus == 1 || audioStatus == 3 || audioStatus == 5)
            {
                audioGameAmbient.Stop();
            }
            if (audioStatus != 1)
            {
                audioGameTrack0.Stop();
            }
            if (audioStatus != 3)
            {
                audioGameTrack1.Stop();
            }
            if (audioStatus != 5)
            {
                audioGameTrack2.Stop();
            }
        }
    }

    public static void PlayNextTrack()
    {
        // On the first pack of tab 1 and on tab 3, the status is pinned to 0, the ambient loop.
        if ((PackTab == 1 && packSel == 1) || PackTab == 3)
        {
            audioStatus = 0; // MAIN
            return;
        }

        // A track that is still playing holds its status. Even statuses have no such guard, so
        // each call advances them immediately; over successive calls the cycle runs 0→1→2→3→4→5→0,
        // waiting only while a track plays.
        if ((audioStatus == 1 && audioGameTrack0.isPlaying) || (audioStatus == 3 && audioGameTrack1.isPlaying) || (audioStatus == 5 && audioGameTrack2.isPlaying))
        {
            return;
        }

        if ((audioStatus += 1) > 5)
        {
            audioStatus = 0;
        }
    }
}
