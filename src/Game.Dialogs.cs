using UnityEngine;
using System.Collections;
using System;

public partial class Game : MonoBehaviour
{
    /// <summary>
    /// Opens a dialog of the given type: Update's ModeSetting 99 shows its objects on the next
    /// step. Callers that need a longer wait set moding again after this call.
    /// </summary>
    public static void ShowDialog(int type)
    {
        DIALOG = true;
        DialogType = type;
        ModeSetting = 99;
        moding = 0.01f;
    }

    /// <summary>
    /// Shows or hides the dialog's objects. DialogBlock takes the taps behind the dialog. Types 4
    /// and 5 only inform and take OK; all other types ask Yes or No. The buttons get back their
    /// unpressed frames, which GameGUI reads when it draws them.
    /// </summary>
    public static void ShowHideDialog(bool show)
    {
        bool question = (DialogType != 4 && DialogType != 5);

        DialogBlock.renderer.enabled = show;
        DialogBlock.collider.enabled = show;
        DialogBack.renderer.enabled = show;
        DialogBack.collider.enabled = show;
        DialogYes.renderer.enabled = (show && question);
        DialogYes.collider.enabled = (show && question);
        DialogNo.renderer.enabled = (show && question);
        DialogNo.collider.enabled = (show && question);
        DialogOK.renderer.enabled = (show && !question);
        DialogOK.collider.enabled = (show && !question);

        DialogYes.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.25f));
        DialogNo.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.625f, 0.25f));
        DialogOK.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.75f, 0.25f));
    }

    /// <summary>
    /// Closes the dialog. Its text is cleared too: once a level opens, Update (ModeSetting 11)
    /// shows a hint for any text left set.
    /// </summary>
    public static void HideDialog()
    {
        DIALOG = false;
        DialogText = string.Empty;
        ShowHideDialog(false);
    }

    /// <summary>
    /// Pauses (true) or resumes (false) the sounds of every bug, stone ball and goal.
    /// </summary>
    public static void UnPauseAudioInObjects(bool pause)
    {
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Bug"))
        {
            if (pause) obj.GetComponent<Bug>().AudioPause(); else obj.GetComponent<Bug>().AudioUnpause();
        }
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Sphere"))
        {
            if (pause) obj.GetComponent<Sphere>().AudioPause(); else obj.GetComponent<Sphere>().AudioUnpause();
        }
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Finish"))
        {
            if (pause) obj.GetComponent<Finish>().AudioPause(); else obj.GetComponent<Finish>().AudioUnpause();
        }
    }
}
