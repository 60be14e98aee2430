using System;
using UnityEngine;

[Serializable]
public class ChallengePopup : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened popup is the one other code reaches.
    /// </summary>
    public static ChallengePopup instance;

    public UIStateToggleBtn blocker;
    public SpriteText displayTxt;
    public UIButton tryAgainBtn;
    public UIButton skipBtn;

    protected virtual void Awake()
    {
        instance = this;
        // Color is a struct, so it is copied, given 0.9 alpha and assigned back to make the
        // blocker mostly opaque.
        var color = blocker.gameObject.renderer.material.color;
        color.a = 0.9f;
        blocker.gameObject.renderer.material.color = color;
    }

    public virtual void Start()
    {
        addEventListener();
    }

    void addEventListener()
    {
        // Both buttons share CloseErrorMsg, and these Data tags tell it which one was pressed: 0
        // means try again, 1 means skip.
        tryAgainBtn.Data = 0;
        skipBtn.Data = 1;
        tryAgainBtn.SetValueChangedDelegate(CloseErrorMsg);
        skipBtn.SetValueChangedDelegate(CloseErrorMsg);
        if (ButtonSource.instance != null)
        {
            tryAgainBtn.soundOnClick = ButtonSource.instance.audioSource;
            skipBtn.soundOnClick = ButtonSource.instance.audioSource;
        }
    }

    public virtual void ErrorText(String errorText)
    {
        // A null errorText throws here.
        displayTxt.Text = errorText.ToUpper();
    }

    public virtual void CloseErrorMsg(IUIObject Control)
    {
        UIButton obj = Control as UIButton;
        if (obj)
        {
            // Equals compares the boxed Data by value, so a stored 0 matches the literal 0.
            if (Equals(obj.Data, 0) && WonChallengeScript.instance != null)
                WonChallengeScript.instance.sendDataToPHP();

            if (Equals(obj.Data, 1))
            {
                // Skipping clears the autosave and shows the preload screen before MainMenu loads,
                // opening on ChallengeHome.
                AutoSave.DeleteFile(); // Delete auto save file
                ShowPreloadScreen();
                CONTROLLER.CurrentMenu = "ChallengeHome";
                Application.LoadLevel("MainMenu");
            }
            // Any UIButton closes the popup; other controls leave it open.
            Destroy(this.gameObject);
        }
    }
    void ShowPreloadScreen ()
    {
        GameObject prefab=(GameObject) Resources.Load ("Prefabs/19_Preload");
        GameObject preload = (GameObject )Instantiate (prefab);
        preload.name ="19_Preload";
        // Each axis is set in turn, leaving the local position at (0, 0, 0.5).
        Vector3 position = preload.transform.localPosition;
        position.x = 0;
        preload.transform.localPosition = position;
        position = preload.transform.localPosition;
        position.y = 0;
        preload.transform.localPosition = position;
        position = preload.transform.localPosition;
        position.z = 0.5f;
        preload.transform.localPosition = position;
    }
}
