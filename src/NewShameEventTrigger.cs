/*
 * Runs the newer panel of nine shame achievements with a tooltip and highlighted tiles. Start
 * numbers each button, turns off tile input and routes button input to MyInput. A press sets the
 * tile to "hover", shows the tooltip at x 0 and writes the description. A release or tap resets
 * the tile, places the tooltip by store and shows locked or unlocked from the AchievementList
 * counter. Tap and release-off also disable the button until Waiting, with currentBtn holding the
 * one pending button.
 */
using UnityEngine;

public class NewShameEventTrigger : MonoBehaviour
{
    public SpriteText DescTxt;
    public UIStateToggleBtn[] Btns;
    /// <summary>
    /// Parallel to Btns and indexed by the same value, so it must have at least as many elements as
    /// Btns.
    /// </summary>
    public UIStateToggleBtn[] tileBtns;
    /// <summary>
    /// Only its x changes: 0 shows it, and CONTROLLER.HIDEPOS.x is used otherwise.
    /// </summary>
    public UIStateToggleBtn toolTip;
    private UIStateToggleBtn currentBtn;

    void Start()
    {
        if (CONTROLLER.STORE == "intel")
        {
            DescTxt.Text = "Touch and drag on icon to view description.";
            // With the checked store value, the hint shows and the tooltip stays at x 0 from the
            // start.
            toolTip.gameObject.transform.localPosition = new Vector3(0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        }
        else 
        {
            DescTxt.Text = string.Empty;
            // For other stores, the tooltip starts at CONTROLLER.HIDEPOS.x with empty text.
            toolTip.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        }
        for (int i = 0; i < Btns.Length; ++i)
        {
            Btns[i].Data = i;
            // Tiles only show state; Btns elements receive the input.
            tileBtns[i].controlIsEnabled = false;
            Btns[i].SetInputDelegate(MyInput);
        }
    }
    public void MyInput(ref POINTER_INFO ptr)
    {
        UIStateToggleBtn btn = (UIStateToggleBtn)ptr.targetObj;
        switch (ptr.evt)
        {
            // While held, the button looks unlocked and its tile is highlighted; SetShame restores
            // both.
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

            // A plain release resets the button without disabling it.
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
        // Blocks input on this button until Waiting runs on a later update.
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
        // Waiting is called by name.
        Invoke("Waiting", 0.00001f);
    }

    /// <summary>
    /// Each scheduled call enables at most one button. A later call finds currentBtn null and
    /// returns.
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
    /// Runs on every release or tap. It puts the tooltip back by store, clears the text, resets the
    /// tile and applies the real state.
    /// </summary>
    private void SetShame(UIStateToggleBtn Shame)
    {
        if (CONTROLLER.STORE == "intel")
        {
            DescTxt.Text = "Touch and drag on icon to view description.";
            toolTip.gameObject.transform.localPosition = new Vector3(0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        }
        else
        {
            DescTxt.Text = string.Empty;
            toolTip.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        }

        int X = (int)Shame.Data;
        // An index past the end of tileBtns throws here, before the state is set.
        tileBtns[X].SetToggleState("normal");

        // A counter of zero gives "locked" and any other value gives "unlocked". For example,
        // GoldenDuck 1 for index 2 gives unlocked. An index above 8 leaves the press's "unlocked"
        // look.
        if (X == 0)
        {
            if (AchievementList.LostOneMatch == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 1)
        {
            if (AchievementList.MaidenOver == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 2)
        {
            if (AchievementList.GoldenDuck == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 3)
        {
            if (AchievementList.MaxRunsInAOver == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 4)
        {
            if (AchievementList.GivenHatrickSixes == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 5)
        {
            if (AchievementList.WithoutBoundary == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 6)
        {
            if (AchievementList.MaxWides == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 7)
        {
            if (AchievementList.AllOut == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
        else if (X == 8)
        {
            if (AchievementList.LoseInARow == 0) { Shame.SetToggleState("locked"); }
            else { Shame.SetToggleState("unlocked"); }
        }
    }

    private void SetDescText(UIStateToggleBtn Shame)
    {
        int X = (int)Shame.Data;
        // Highlights the tile matching the pressed button.
        tileBtns[X].SetToggleState("hover");
        // The tooltip is shown at x 0 for every store while the button is pressed.
        toolTip.gameObject.transform.localPosition = new Vector3(0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        // Indices 0 to 8 each have a text; any other index keeps the previous text.
        if (X == 0)
        {
            DescTxt.Text = "LOSER\nYou lost a match";
        }
        else if (X == 1)
        {
            DescTxt.Text = "GIVEN MAIDEN OVER\nYou did not score any runs in an over";
        }
        else if (X == 2)
        {
            DescTxt.Text = "GOLDEN DUCK\nYou got out in the first ball";
        }
        else if (X == 3)
        {
            DescTxt.Text = "EXPENSIVE OVER\nYou had given 20 runs or more in an over";
        }
        else if (X == 4)
        {
            DescTxt.Text = "GIVEN HAT-TRICK SIX";
        }
        else if (X == 5)
        {
            DescTxt.Text = "NO BOUNDARY\nYou completed an inning without scoring a boundary";
        }
        else if (X == 6)
        {
            DescTxt.Text = "6 WIDES PER INNING";
        }
        else if (X == 7)
        {
            DescTxt.Text = "ALL OUT\nYou got all out in an inning";
        }
        else if (X == 8)
        {
            DescTxt.Text = "3 TIMES A LOSER\nYou lost three matches in a row";
        }
    }
}
