/*
 * Shows a panel of seventeen achievement buttons and explains each one while it is held down.
 * Start numbers every button and routes its input to MyInput. A press animates the shared DescTxt
 * label up from below and shows that button's description. A release or tap clears the text and
 * sets the button locked or unlocked from its AchievementList counter. A tap or release-off also
 * disables the button until Waiting re-enables it; currentBtn is the only state shared between
 * Released, EnableLater and Waiting.
 */
using System.Collections;
using UnityEngine;

public class FameEventTrigger : MonoBehaviour
{
    /// <summary>
    /// One label is shared by every button. SetDescText writes a description into it, and SetFame
    /// and Start reset it to the hint or to empty.
    /// </summary>
    public SpriteText DescTxt;
    /// <summary>
    /// Array order sets each button's index. Index i picks both the AchievementList counter in
    /// SetFame and the text in SetDescText, so element order must follow branches 0 to 16.
    /// </summary>
    public UIStateToggleBtn[] Btns;
    /// <summary>
    /// Holds the button that Released disabled and that still waits for Waiting; it is null when
    /// none is pending.
    /// </summary>
    private UIStateToggleBtn currentBtn;
    /// <summary>
    /// Resting local position of DescTxt. Every press slides the label back to this point.
    /// </summary>
    private Vector3 targetPos;

    void Start()
    {
        // The hint text is shown only when CONTROLLER.STORE equals the checked store value;
        // otherwise the label starts empty.
        if (CONTROLLER.STORE == "intel") { DescTxt.Text = "Touch and drag on icon to view description."; }
        else { DescTxt.Text = string.Empty; }
        for (int i = 0; i < Btns.Length; ++i)
        {
            // The index is stored in Data and cast back to int by SetFame and SetDescText.
            Btns[i].Data = i;
            Btns[i].SetInputDelegate(MyInput);
        }
        // Read once from the scene layout before any tween has moved the label. If it were read
        // during a tween, the label would come to rest at the wrong place.
        targetPos = DescTxt.gameObject.transform.localPosition;
    }
    /// <summary>
    /// Input delegate for every button in Btns. ptr.targetObj is cast to UIStateToggleBtn, so only
    /// toggle buttons may register this handler.
    /// </summary>
    public void MyInput(ref POINTER_INFO ptr)
    {
        UIStateToggleBtn btn = (UIStateToggleBtn)ptr.targetObj;
        switch (ptr.evt)
        {
            // While the button is held it shows the unlocked look whatever its counter is, so a
            // locked icon can still be read. SetFame restores the real state afterwards.
            case POINTER_INFO.INPUT_EVENT.PRESS:
                SetDescText(btn);
                btn.SetToggleState("unlocked");
                break;

            case POINTER_INFO.INPUT_EVENT.TAP:
                Released(btn);
                break;

            // Drag events change nothing, so the description from the press stays visible while
            // the pointer moves.
            case POINTER_INFO.INPUT_EVENT.DRAG:
                break;
            case POINTER_INFO.INPUT_EVENT.DRAG_END:
                break;

            // A plain release restores the state and text but leaves the button enabled, unlike
            // TAP and RELEASE_OFF.
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                SetFame(btn);
                break;

            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                Released(btn);
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF_END:
                break;
        }
    }
    private void Released(UIStateToggleBtn btn)
    {
        // Keeps this button from taking further input until the scheduled Waiting call sets it
        // enabled again.
        btn.controlIsEnabled = false;
        SetFame(btn);
        EnableLater(btn);
    }

    /// <summary>
    /// Only one pending button is kept; a second release before Waiting runs enables the first one
    /// at once and replaces it.
    /// </summary>
    void EnableLater(UIStateToggleBtn btn)
    {
        if (currentBtn != null && currentBtn != btn)
            currentBtn.controlIsEnabled = true;
        currentBtn = btn;
        // Each call schedules its own Waiting. A Waiting that runs after an earlier one finds
        // currentBtn null and does nothing. Waiting is found by name, so renaming it stops
        // re-enabling.
        Invoke("Waiting", 0.00001f);
    }

    /// <summary>
    /// Re-enables the pending button and clears currentBtn, so a repeated call has no effect.
    /// </summary>
    public void Waiting()
    {
        if(currentBtn != null)
        {
            currentBtn.controlIsEnabled = true;
            currentBtn = null;
        }
    }

    /// <summary>
    /// Called on every release and tap. It clears the description and sets the real locked or
    /// unlocked state that the PRESS case overrode.
    /// </summary>
    private void SetFame(UIStateToggleBtn Fame)
    {
        if (CONTROLLER.STORE == "intel") { DescTxt.Text = "Touch and drag on icon to view description."; }
        else { DescTxt.Text = string.Empty; }

        // A counter of zero gives "locked" and any other value gives "unlocked". For example,
        // RunMargin 0 gives locked and RunMargin 3 gives unlocked. A Data value outside 0 to 16
        // matches no branch, so the button keeps the "unlocked" state that PRESS set.
        if ((int)Fame.Data == 0)
        {
            if (AchievementList.RunMargin == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 1)
        {
            if (AchievementList.HatrickFours == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 2)
        {
            if (AchievementList.MaidenOverWicket == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 3)
        {
            if (AchievementList.GoodRunRate == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 4)
        {
            if (AchievementList.Century == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 5)
        {
            if (AchievementList.StrikeRate == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 6)
        {
            if (AchievementList.OverMargin == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 7)
        {
            if (AchievementList.HalfCentury == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 8)
        {
            if (AchievementList.HatrickSixes == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 9)
        {
            if (AchievementList.WonOneMatch == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 10)
        {
            if (AchievementList.SixWickets == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 11)
        {
            if (AchievementList.HatrickWickets == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 12)
        {
            if (AchievementList.MaxSixes == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 13)
        {
            if (AchievementList.SixFours == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 14)
        {
            if (AchievementList.SixSixes == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 15)
        {
            if (AchievementList.NoLossWin == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if ((int)Fame.Data == 16)
        {
            if (AchievementList.WonInARow == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
    }

    private void SetDescText(UIStateToggleBtn Fame)
    {
        // Stops any tween still running from an earlier press, so the new slide starts cleanly
        // from the low point.
        iTween.Stop(DescTxt.gameObject);
        Vector3 pos = targetPos;
        // Drops the label to local y -400 before tweening it up. For example, with targetPos (0,
        // 120, 0) it jumps to (0, -400, 0) and rises 520 units in 0.2 seconds.
        pos.y = -400;
        DescTxt.gameObject.transform.localPosition = pos;
        Hashtable tweenparams = new Hashtable();
        tweenparams.Add("position", targetPos);
        // Duration in seconds. "islocal" makes iTween move localPosition, to match how targetPos
        // was read.
        tweenparams.Add("time", 0.2);
        tweenparams.Add("islocal", true);
        iTween.MoveTo(DescTxt.gameObject, tweenparams);
        // Index picks the text. An index outside 0 to 16 leaves whatever text the label already
        // had.
        if ((int)Fame.Data == 0)
        {
            DescTxt.Text = "DOMINANT BOWLING\nYou won a match by 50 runs or more";
        }
        else if ((int)Fame.Data == 1)
        {
            DescTxt.Text = "HAT-TRICK FOUR";
        }
        else if ((int)Fame.Data == 2)
        {
            DescTxt.Text = "MAIDEN OVER WICKET\nYou took wicket without giving any runs in an over";
        }
        else if ((int)Fame.Data == 3)
        {
            DescTxt.Text = "GOOD RUN-RATE\nYou scored more than 10 runs per over in an inning";
        }
        else if ((int)Fame.Data == 4)
        {
            DescTxt.Text = "CENTURION\nYou scored 100 runs or more with an individual batsman";
        }
        else if ((int)Fame.Data == 5)
        {
            DescTxt.Text = "GOOD STRIKE RATE\nYou had strike rate of 300 or more with an individual batsman";
        }
        else if ((int)Fame.Data == 6)
        {
            DescTxt.Text = "DOMINANT BATTING\nYou won a match with more than 50 percent of overs remaining";
        }
        else if ((int)Fame.Data == 7)
        {
            DescTxt.Text = "ELEGANT 50\nYou scored 50 runs or more with an individual batsman";
        }
        else if ((int)Fame.Data == 8)
        {
            DescTxt.Text = "HAT-TRICK SIX";
        }
        else if ((int)Fame.Data == 9)
        {
            DescTxt.Text = "WINNER\nYou won a match";
        }
        else if ((int)Fame.Data == 10)
        {
            DescTxt.Text = "SIX WICKETS IN A ROW";
        }
        else if ((int)Fame.Data == 11)
        {
            DescTxt.Text = "HAT-TRICK WICKET";
        }
        else if ((int)Fame.Data == 12)
        {
            DescTxt.Text = "12 SIXES PER INNING";
        }
        else if ((int)Fame.Data == 13)
        {
            DescTxt.Text = "SIX FOURS IN A ROW";
        }
        else if ((int)Fame.Data == 14)
        {
            DescTxt.Text = "SIX SIXES IN A ROW";
        }
        else if ((int)Fame.Data == 15)
        {
            DescTxt.Text = "WON BY NO-LOSS";
        }
        else if ((int)Fame.Data == 16)
        {
            DescTxt.Text = "CHAMPION\nYou won 10 matches in a row";
        }
    }
}
