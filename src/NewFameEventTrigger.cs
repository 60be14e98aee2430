/*
 * Runs the newer achievement panel for seventeen buttons. It shows descriptions in a tooltip and
 * highlights a matching tile instead of animating the label. Start numbers each button, hooks it
 * to MyInput and turns off input on the tiles. A press puts the tile in "hover", moves the tooltip
 * to x 0 and writes the description. A release or tap resets the tile to "normal", places the
 * tooltip by store and sets the button locked or unlocked from AchievementList. currentBtn links
 * Released, EnableLater and Waiting.
 */
using UnityEngine;

public class NewFameEventTrigger : MonoBehaviour
{
    public SpriteText DescTxt;
    public UIStateToggleBtn[] Btns;
    /// <summary>
    /// Parallel to Btns: tile i belongs to button i. Start and both state methods index it with the
    /// button's index, so it needs at least as many elements as Btns.
    /// </summary>
    public UIStateToggleBtn[] TileBtns;
    /// <summary>
    /// Holder for the description. Only its x position changes: 0 shows it, and
    /// CONTROLLER.HIDEPOS.x is used otherwise. Its y and z stay as laid out.
    /// </summary>
    public UIStateToggleBtn toolTip;
    private UIStateToggleBtn currentBtn;

    void Start()
    {
        if (CONTROLLER.STORE == "intel")
        {
            DescTxt.Text = "Touch and drag on icon to view description.";
            // With the checked store value, the tooltip stays at x 0 and shows the hint from the
            // start.
            toolTip.gameObject.transform.localPosition = new Vector3(0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        }
        else
        {
            DescTxt.Text = string.Empty;
            // For other stores, the tooltip is moved to CONTROLLER.HIDEPOS.x with empty text until
            // a press.
            toolTip.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        }
        for (int i = 0; i < Btns.Length; ++i)
        {
            Btns[i].Data = i;
            Btns[i].SetInputDelegate(MyInput);
            // Tiles only change state here. With input turned off, only the Btns elements reach
            // MyInput.
            TileBtns[i].controlIsEnabled = false;
        }
    }
    public void MyInput(ref POINTER_INFO ptr)
    {
        UIStateToggleBtn btn = (UIStateToggleBtn)ptr.targetObj;
        switch (ptr.evt)
        {
            // Holding the button shows it unlocked and highlights its tile. SetFame undoes both on
            // release.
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

            // A plain release resets the tile and state without disabling the button.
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
        // The button takes no input until the scheduled Waiting runs.
        btn.controlIsEnabled = false;
        SetFame(btn);
        EnableLater(btn);
    }

    /// <summary>
    /// A second release before Waiting runs enables the earlier button at once and overwrites
    /// currentBtn.
    /// </summary>
    void EnableLater(UIStateToggleBtn btn)
    {
        if (currentBtn != null && currentBtn != btn)
            currentBtn.controlIsEnabled = true;
        currentBtn = btn;
        // Waiting is invoked by name. The tiny delay means it runs on a later update, not inside
        // this input call.
        Invoke("Waiting", 0.00001f);
    }

    /// <summary>
    /// Re-enables the pending button once and clears currentBtn.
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
    /// Reverses what the press did: the tooltip goes back to its store position, the text is reset,
    /// the tile returns to "normal", and the button's state comes from its counter.
    /// </summary>
    private void SetFame(UIStateToggleBtn Fame)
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

        int X = (int)Fame.Data;
        // If X is past the end of TileBtns, this throws before any state is set.
        TileBtns[X].SetToggleState("normal");

        // A counter of zero gives "locked" and any other value gives "unlocked". For example,
        // WonInARow 2 for index 16 gives unlocked. An index above 16 leaves the "unlocked" state
        // from the press.
        if (X == 0)
        {
            if (AchievementList.RunMargin == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 1)
        {
            if (AchievementList.HatrickFours == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 2)
        {
            if (AchievementList.MaidenOverWicket == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 3)
        {
            if (AchievementList.GoodRunRate == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 4)
        {
            if (AchievementList.Century == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 5)
        {
            if (AchievementList.StrikeRate == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 6)
        {
            if (AchievementList.OverMargin == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 7)
        {
            if (AchievementList.HalfCentury == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 8)
        {
            if (AchievementList.HatrickSixes == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 9)
        {
            if (AchievementList.WonOneMatch == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 10)
        {
            if (AchievementList.SixWickets == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 11)
        {
            if (AchievementList.HatrickWickets == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 12)
        {
            if (AchievementList.MaxSixes == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 13)
        {
            if (AchievementList.SixFours == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 14)
        {
            if (AchievementList.SixSixes == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 15)
        {
            if (AchievementList.NoLossWin == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
        else if (X == 16)
        {
            if (AchievementList.WonInARow == 0) { Fame.SetToggleState("locked"); }
            else { Fame.SetToggleState("unlocked"); }
        }
    }

    /// <summary>
    /// Called on PRESS. It highlights the tile, shows the tooltip for every store, and fills in the
    /// text for the index.
    /// </summary>
    private void SetDescText(UIStateToggleBtn Fame)
    {
        int X = (int)Fame.Data;
        TileBtns[X].SetToggleState("hover");
        // The tooltip goes to x 0 whatever the store, so the description is visible even where
        // Start hid it.
        toolTip.gameObject.transform.localPosition = new Vector3(0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
        // The index picks the text. An index outside 0 to 16 keeps the previous text.
        if (X == 0)
        {
            DescTxt.Text = "DOMINANT BOWLING\nYou won a match by 50 runs or more";
        }
        else if (X == 1)
        {
            DescTxt.Text = "HAT-TRICK FOUR";
        }
        else if (X == 2)
        {
            DescTxt.Text = "MAIDEN OVER WICKET\nYou took wicket without giving any runs in an over";
        }
        else if (X == 3)
        {
            DescTxt.Text = "GOOD RUN-RATE\nYou scored more than 10 runs per over in an inning";
        }
        else if (X == 4)
        {
            DescTxt.Text = "CENTURION\nYou scored 100 runs or more with an individual batsman";
        }
        else if (X == 5)
        {
            DescTxt.Text = "GOOD STRIKE RATE\nYou had strike rate of 300 or more with an individual batsman";
        }
        else if (X == 6)
        {
            DescTxt.Text = "DOMINANT BATTING\nYou won a match with more than 50 percent of overs remaining";
        }
        else if (X == 7)
        {
            DescTxt.Text = "ELEGANT 50\nYou scored 50 runs or more with an individual batsman";
        }
        else if (X == 8)
        {
            DescTxt.Text = "HAT-TRICK SIX";
        }
        else if (X == 9)
        {
            DescTxt.Text = "WINNER\nYou won a match";
        }
        else if (X == 10)
        {
            DescTxt.Text = "SIX WICKETS IN A ROW";
        }
        else if (X == 11)
        {
            DescTxt.Text = "HAT-TRICK WICKET";
        }
        else if (X == 12)
        {
            DescTxt.Text = "12 SIXES PER INNING";
        }
        else if (X == 13)
        {
            DescTxt.Text = "SIX FOURS IN A ROW";
        }
        else if (X == 14)
        {
            DescTxt.Text = "SIX SIXES IN A ROW";
        }
        else if (X == 15)
        {
            DescTxt.Text = "WON BY NO-LOSS";
        }
        else if (X == 16)
        {
            DescTxt.Text = "CHAMPION\nYou won 10 matches in a row";
        }
    }
}
