/*
 * Shows a panel of nine shame achievements and describes each while it is pressed. Start numbers
 * the buttons, routes their input to MyInput and records where DescTxt rests. A press slides
 * DescTxt up from y -400 and writes the description. A release or tap clears the text and sets the
 * button locked or unlocked from its AchievementList counter. A tap or release-off also disables
 * the button until Waiting, with currentBtn holding the button still to enable.
 */
using System.Collections;
using UnityEngine;

public class ShameEventTrigger : MonoBehaviour
{
    public SpriteText DescTxt;
    public UIStateToggleBtn[] Btns;
    /// <summary>
    /// Holds the button disabled by Released until Waiting enables it; it is null otherwise.
    /// </summary>
    private UIStateToggleBtn currentBtn;
    /// <summary>
    /// Resting local position of DescTxt, recorded once in Start. It is the end point of every
    /// press animation.
    /// </summary>
    private Vector3 targetPos;

    void Start()
    {
        // The hint appears only for the checked store value; other stores start with an empty
        // label.
        if (CONTROLLER.STORE == "intel") { DescTxt.Text = "Touch and drag on icon to view description."; }
        else { DescTxt.Text = string.Empty; }
        for (int i = 0; i < Btns.Length; ++i)
        {
            // Button order sets the index, which picks the counter in SetShame and the text in
            // SetDescText.
            Btns[i].Data = i;
            Btns[i].SetInputDelegate(MyInput);
        }
        // Read before any tween moves the label, so it keeps the scene's resting position.
        targetPos = DescTxt.gameObject.transform.localPosition;
    }
    public void MyInput(ref POINTER_INFO ptr)
    {
        UIStateToggleBtn btn = (UIStateToggleBtn)ptr.targetObj;
        switch (ptr.evt)
        {
            // While held, the button shows the unlocked look regardless of its counter, until
            // SetShame resets it.
            case POINTER_INFO.INPUT_EVENT.PRESS:
                SetDescText(btn);
                btn.SetToggleState("unlocked");
                break;

            case POINTER_INFO.INPUT_EVENT.TAP:
                Released(btn);
                break;

            case POINTER_INFO.INPUT_EVENT.DRAG:
                break;
            case POINTER_INFO.INPUT_EVENT.DRAG_END:
                break;

            // A plain release restores the real state but keeps the button enabled.
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                SetShame(btn);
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
        // Disabled so the button ignores input until the scheduled Waiting call.
        btn.controlIsEnabled = false;
        SetShame(btn);
        EnableLater(btn);
    }

    void EnableLater(UIStateToggleBtn btn)
    {
        // A button still waiting from an earlier release is enabled now, as Waiting enables only
        // one.
        if (currentBtn != null && currentBtn != btn)
            currentBtn.controlIsEnabled = true;
        currentBtn = btn;
        Invoke("Waiting", 0.00001f);
    }

    /// <summary>
    /// Enables the pending button once and clears currentBtn, so extra scheduled calls do nothing.
    /// </summary>
    public void Waiting()
    {
        if (currentBtn != null)
        {
            currentBtn.controlIsEnabled = true;
            currentBtn = null;
        }
    }

    /// <summary>
    /// Clears the description and sets the button's real state after the press override.
    /// </summary>
    private void SetShame(UIStateToggleBtn Shame)
    {
        if (CONTROLLER.STORE == "intel") { DescTxt.Text = "Touch and drag on icon to view description."; }
        else { DescTxt.Text = string.Empty; }

        // A counter of zero gives "locked" and any other value gives "unlocked". For example,
        // LoseInARow 0 for index 8 gives locked. An index above 8 matches nothing and keeps the
        // press's "unlocked" state.
        if ((int)Shame.Data == 0)
        {
            if (AchievementList.LostOneMatch == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 1)
        {
            if (AchievementList.MaidenOver == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 2)
        {
            if (AchievementList.GoldenDuck == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 3)
        {
            if (AchievementList.MaxRunsInAOver == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 4)
        {
            if (AchievementList.GivenHatrickSixes == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 5)
        {
            if (AchievementList.WithoutBoundary == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 6)
        {
            if (AchievementList.MaxWides == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 7)
        {
            if (AchievementList.AllOut == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if ((int)Shame.Data == 8)
        {
            if (AchievementList.LoseInARow == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
    }

    private void SetDescText(UIStateToggleBtn Shame)
    {
        // Cancels any running tween, so each press restarts the slide from the low point.
        iTween.Stop(DescTxt.gameObject);
        Vector3 pos = targetPos;
        // The label jumps to y -400 and moves to targetPos over 0.2 seconds in local space. With a
        // resting y of 150, it rises 550 units.
        pos.y = -400;
        DescTxt.gameObject.transform.localPosition = pos;
        Hashtable tweenparams = new Hashtable();
        tweenparams.Add("position", targetPos);
        tweenparams.Add("time", 0.2);
        tweenparams.Add("islocal", true);
        iTween.MoveTo(DescTxt.gameObject, tweenparams);
        // Indices 0 to 8 select a text; any other index leaves the label's current text.
        if ((int)Shame.Data == 0)
        {
            DescTxt.Text = "LOSER\nYou lost a match";
        }
        else if ((int)Shame.Data == 1)
        {
            DescTxt.Text = "GIVEN MAIDEN OVER\nYou did not score any runs in an over";
        }
        else if ((int)Shame.Data == 2)
        {
            DescTxt.Text = "GOLDEN DUCK\nYou got out in the first ball";
        }
        else if ((int)Shame.Data == 3)
        {
            DescTxt.Text = "EXPENSIVE OVER\nYou had given 20 runs or more in an over";
        }
        else if ((int)Shame.Data == 4)
        {
            DescTxt.Text = "GIVEN HAT-TRICK SIX";
        }
        else if ((int)Shame.Data == 5)
        {
            DescTxt.Text = "NO BOUNDARY\nYou completed an inning without scoring a boundary";
        }
        else if ((int)Shame.Data == 6)
        {
            DescTxt.Text = "6 WIDES PER INNING";
        }
        else if ((int)Shame.Data == 7)
        {
            DescTxt.Text = "ALL OUT\nYou got all out in an inning";
        }
        else if ((int)Shame.Data == 8)
        {
            DescTxt.Text = "3 TIMES A LOSER\nYou lost three matches in a row";
        }
    }
}
