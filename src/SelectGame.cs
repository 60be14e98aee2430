/*
 * Lets the player pick the challenge game mode from a row of buttons, each tagged with its array
 * index. Indices 0, 1 and 2 pick WCC, WPL or FCL, load the team list, and then open either the
 * challenge screen or, when an autosaved game exists, a save-game popup. Index 3 goes back to the
 * landing page. The screen is shown and hidden by moving it to SHOWPOS or HIDEPOS, and
 * BackKeyEnable is true only while it is shown.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SelectGame : MonoBehaviour
{
    [NonSerialized]
    public static SelectGame instance;

    public UIButton[] GameBtns;

    public bool BackKeyEnable;

    protected virtual void Start()
    {
        SelectGame.instance = this;
        this.HideMe();
        this.addEventListener();
        return;
    }

    public virtual void addEventListener()
    {
        int x;
        for (x = 0; (x < GameBtns.Length); x++)
        {
            // The Data tag is the button's position in GameBtns, which modeSelected maps to a
            // mode.
            this.GameBtns[x].Data=(x);
            this.GameBtns[x].SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject control)
            {
                this.modeSelected(control);
            }));
        }
        return;
    }
    
    /// <summary>
    /// Any tag other than 3 takes the mode path, so a tag above 3 keeps the previous gameMode. The
    /// back tag works only while the screen is shown, and the screen hides after every button
    /// press.
    /// </summary>
    private void modeSelected(IUIObject Control)
    {
        string str;
        UIButton button;
        button = Control as UIButton;
        if ((button != null))
        {
            if (RuntimeServices.EqualityOperator(button.Data, 0))
            {
                CONTROLLER.gameMode = "WCC";
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 1))
            {
                CONTROLLER.gameMode = "WPL";
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 2))
            {
                CONTROLLER.gameMode = "FCL";
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 3) && this.BackKeyEnable)
            {
                this.BackKeySelected();
            }
            if (!RuntimeServices.EqualityOperator(button.Data, 3))
            {
                LoadPlayerPrefs.instance.GetTeamList();
                CONTROLLER.PlayModeSelected = 2;
                CONTROLLER.ConfidenceVal = 0;
                str = string.Empty;
                // An empty or null autosave opens a fresh challenge screen; any saved content
                // first raises the save-game popup.
                str = AutoSave.ReadFile();
                if ((str == string.Empty || str == null))
                {
                    ChallengeScreenScript.instance.ResetSizeandPosition();
                    ChallengeScreenScript.instance.SetSizeandPosition(3);
                    ChallengeScreenScript.instance.ShowMe();
                }
                else
                {
                    this.ShowSaveGamePopup();
                }
            }
            this.HideMe();
        }
        return;
    }

    public virtual void ShowSaveGamePopup()
    {
        UnityEngine.GameObject prefab;
        UnityEngine.GameObject popup;
        UnityEngine.Vector3 localPosition;
        prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/GameQuitConfirm");
        popup = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
        popup.name = "SaveGamePopup";
        localPosition = popup.transform.localPosition;
        localPosition.x = 0;
        popup.transform.localPosition = localPosition;
        localPosition = popup.transform.localPosition;
        localPosition.y = 0;
        popup.transform.localPosition = localPosition;
        localPosition = popup.transform.localPosition;
        localPosition.z = 1;
        popup.transform.localPosition = localPosition;
        if ((QuitConfirm.instance != null)) QuitConfirm.instance.calledFrom="ChallengeHome";
        return;
    }

    public virtual void BackKeySelected()
    {
        LandingPage.instance.ShowMe();
        this.HideMe();
        return;
    }

    public virtual void ShowMe()
    {
        this.BackKeyEnable = true;
        this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        return;
    }

    public virtual void HideMe()
    {
        this.BackKeyEnable = false;
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        return;
    }

}
