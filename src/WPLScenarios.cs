/*
 * Three tournament screens (league table, per-match round, final) share state through static
 * `CONTROLLER` fields such as team indices, `GroupMatchID`, `TournamentStage` and `PlayOffMode`.
 * Each screen reaches the others through the static `instance` it sets in `Awake`. A screen is
 * shown or hidden by moving it to `CONTROLLER.SHOWPOS` or `HIDEPOS` and switching its key flags.
 * Continuing from the league or final screen checks whether the user's team plays the current
 * match: if it does, the toss page opens; if not, the round screen opens. When the league matches
 * run out, the league page ranks the teams, builds and saves the play-off string, and opens the
 * play-off screen.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Final screen: shows the two finalists read from `PlayOffMode`, then either goes back to a menu
/// or continues to the match.
/// </summary>
[Serializable]
public class WPLFinal : MonoBehaviour
{
    /// <summary>
    /// Assigned in `Awake`; `WPLLeagueRound.MenuSelected` uses it to bring this screen back without
    /// rebuilding it.
    /// </summary>
    [NonSerialized]
    public static WPLFinal instance;

    /// <summary>
    /// Gates `KeySSelected`; `ShowMe` sets it true and `HideMe` sets it false.
    /// </summary>
    public bool ContinueKeyEnable;

    public bool BackKeyEnable;

    /// <summary>
    /// Slot 0 is back and slot 1 is continue; `addEventListener` stores the slot in `Data`, and
    /// `MenuSelected` branches on it.
    /// </summary>
    public UIButton[] MenuBtns;

    /// <summary>
    /// Slot 0 shows team A and slot 1 shows team B.
    /// </summary>
    public SpriteText[] TeamNames;

    public WPLFinal()
    {
    }

    protected void Awake()
    {
        // The screen starts parked at `HIDEPOS` with keys disabled until `ShowMe` runs.
        HideMe();
        instance = this;
    }

    /// <summary>
    /// Must run before the buttons do anything useful, because `MenuSelected` returns early when
    /// `Data` is null.
    /// </summary>
    public void addEventListener()
    {
        for (int i = 0; i < MenuBtns.Length; i++)
        {
            MenuBtns[i].Data = i;
            MenuBtns[i].SetValueChangedDelegate(MenuSelected);
        }
    }

    public void ShowMe()
    {
        // Fills the names and team indices before the screen moves into view.
        SetFinal();
        BackKeyEnable = true;
        ContinueKeyEnable = true;
        gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
    }

    public void HideMe()
    {
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        BackKeyEnable = false;
        ContinueKeyEnable = false;
    }

    /// <summary>
    /// `Data` 0 goes back to the tournament menu (or to settings on the "facebook" store); `Data` 1
    /// continues to the match or to the saved-game prompt.
    /// </summary>
    public void MenuSelected(IUIObject Control)
    {
        UIButton button = Control as UIButton;
        // A button with no `Data` leaves the screen visible and unchanged.
        if (button.Data == null)
        {
            return;
        }
        // Every valid choice hides this screen first, so the next screen is the only one shown.
        HideMe();
        if (object.Equals(button.Data, 0))
        {
            if (CONTROLLER.STORE == "facebook")
            {
                GameObject prefab = (GameObject)Resources.Load("Prefabs/11_Settings");
                GameObject settings = (GameObject)GameObject.Instantiate(prefab);
                settings.name = "11_Settings";
                settings.transform.localPosition = new Vector3(0f, 0f, 1f);
            }
            else
            {
                if (CONTROLLER.gameMode == "WPL")
                {
                    // The saved stage is reloaded only when its PlayerPrefs key exists; FCL checks
                    // its own key but uses the same loader.
                    if (PlayerPrefs.HasKey("WPLTournamentStageList"))
                    {
                        LoadPlayerPrefs.instance.GetWPLTournamentStage();
                    }
                }
                else if (CONTROLLER.gameMode == "FCL" && PlayerPrefs.HasKey("FCLTournamentStageList"))
                {
                    LoadPlayerPrefs.instance.GetWPLTournamentStage();
                }
                TournamentMenu.instance.ShowMe();
            }
        }
        else if (object.Equals(button.Data, 1))
        {
            // A non-empty autosave asks the user about the saved game first; otherwise matchmaking
            // goes ahead directly.
            string text = AutoSave.ReadFile();
            if (text != string.Empty && text != null)
            {
                ShowSaveGamePopup();
            }
            else
            {
                CheckForTeam();
            }
        }
    }

    /// <summary>
    /// Puts the confirm prefab on screen and tags `QuitConfirm.instance.calledFrom` with this
    /// screen's name; the tag is skipped when no instance exists yet.
    /// </summary>
    public void ShowSaveGamePopup()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/GameQuitConfirm");
        GameObject popup = (GameObject)GameObject.Instantiate(prefab);
        popup.name = "SaveGamePopup";
        popup.transform.localPosition = new Vector3(0f, 0f, 1f);
        if (QuitConfirm.instance != null)
        {
            QuitConfirm.instance.calledFrom = "WPLFinal";
        }
    }

    /// <summary>
    /// Off the "facebook" store, the list and stage are refreshed from PlayerPrefs before
    /// `PlayOffMode` is parsed.
    /// </summary>
    private void SetFinal()
    {
        if (CONTROLLER.STORE != "facebook")
        {
            LoadPlayerPrefs.instance.GetTournamentList();
            LoadPlayerPrefs.instance.GetWPLTournamentStage();
        }
        // `"&"[0]` is the `'&'` char, and the first two fields are `TeamList` indices, e.g.
        // "3&7&-1&" gives A=3 and B=7.
        string[] array = CONTROLLER.PlayOffMode.Split("&"[0]);
        CONTROLLER.WPLTeamIndexA = int.Parse(array[0]);
        CONTROLLER.WPLTeamIndexB = int.Parse(array[1]);
        TeamNames[0].Text = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
        TeamNames[1].Text = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
        // Converts those `TeamList` indices into positions within `WPLTeamList`.
        CheckForPlayingTeam();
    }

    /// <summary>
    /// Linear search through `WPLTeamList`. For example, with `WPLTeamList` {5,3,7} and A=3,
    /// `WPLPlayingTeamA` becomes 1. An index that is not found leaves the old value in place.
    /// </summary>
    private void CheckForPlayingTeam()
    {
        for (int i = 0; i < CONTROLLER.WPLTeamList.Length; i++)
        {
            if (CONTROLLER.WPLTeamIndexA == CONTROLLER.WPLTeamList[i])
            {
                CONTROLLER.WPLPlayingTeamA = i;
            }
            if (CONTROLLER.WPLTeamIndexB == CONTROLLER.WPLTeamList[i])
            {
                CONTROLLER.WPLPlayingTeamB = i;
            }
        }
    }

    /// <summary>
    /// If the user's team is either side, the user becomes `myTeamIndex` and the other side becomes
    /// the opponent before the toss. Otherwise the user only watches, and the round screen opens.
    /// </summary>
    public void CheckForTeam()
    {
        if (CONTROLLER.WPLTeamIndexA == CONTROLLER.WPLMyTeamIndex)
        {
            CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexA;
            CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexB;
            TossPage.instance.ShowMe();
        }
        else if (CONTROLLER.WPLTeamIndexB == CONTROLLER.WPLMyTeamIndex)
        {
            CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexB;
            CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexA;
            TossPage.instance.ShowMe();
        }
        else
        {
            // The coroutine is hosted by this component, not by the round screen, so it depends on
            // this object staying active.
            StartCoroutine(WPLLeagueRound.instance.ShowMe());
        }
    }

    /// <summary>
    /// Hardware back acts like button 0 only while the screen is shown.
    /// </summary>
    public void BackKeySelected()
    {
        if (BackKeyEnable)
        {
            MenuSelected(MenuBtns[0]);
        }
    }

    /// <summary>
    /// The continue key acts like button 1 only while the screen is shown.
    /// </summary>
    public void KeySSelected()
    {
        if (ContinueKeyEnable)
        {
            MenuSelected(MenuBtns[1]);
        }
    }
}

/// <summary>
/// League page: lists every group match, with results for played ones, coloured pairings for
/// upcoming ones, and a highlight on the current match.
/// </summary>
[Serializable]
public class WPLLeaguePage : MonoBehaviour
{
    [NonSerialized]
    public static WPLLeaguePage instance;

    public bool ContinueKeyEnable;

    public bool BackKeyEnable;

    public UIScrollList LeagueScroller;

    /// <summary>
    /// One highlight per scroller page, indexed by `CurrentItemSnapped`.
    /// </summary>
    public GameObject[] HighlightBtn;

    public UIButton[] MenuBtns;

    public SpriteText[] LeagueMatches;

    /// <summary>
    /// One radio dot per scroller page; the dot for the snapped page is switched on.
    /// </summary>
    public UIRadioBtn[] Dots;

    /// <summary>
    /// Page index of the scroller; each page holds 12 matches, so `GroupMatchID` 25 gives page 2.
    /// </summary>
    private int CurrentItemSnapped;

    /// <summary>
    /// Set true when the user's team finishes in the top four, which triggers the play-off reward
    /// popup.
    /// </summary>
    private bool userQualified;

    public WPLLeaguePage()
    {
    }

    protected void Awake()
    {
        instance = this;
        HideMe();
        // The snap callback is registered once here, so reshowing the page does not stack
        // duplicate delegates.
        LeagueScroller.AddItemSnappedDelegate(item => UIScrollerSnapped(item));
    }

    public void addEventListener()
    {
        for (int i = 0; i < MenuBtns.Length; i++)
        {
            MenuBtns[i].Data = i;
            MenuBtns[i].SetValueChangedDelegate(MenuSelected);
        }
    }

    public void ShowMe()
    {
        // Rebuilds labels and current-match indices before the page is shown.
        SetLeaguePage();
        gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        BackKeyEnable = true;
        ContinueKeyEnable = true;
    }

    public void HideMe()
    {
        BackKeyEnable = false;
        ContinueKeyEnable = false;
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
    }

    public void MenuSelected(IUIObject Control)
    {
        UIButton button = Control as UIButton;
        if (button.Data == null)
        {
            return;
        }
        string text = string.Empty;
        HideMe();
        if (object.Equals(button.Data, 0))
        {
            if (CONTROLLER.STORE == "facebook")
            {
                GameObject prefab = (GameObject)Resources.Load("Prefabs/11_Settings");
                GameObject page = (GameObject)GameObject.Instantiate(prefab);
                page.name = "11_Settings";
                page.transform.localPosition = new Vector3(0f, 0f, 1f);
            }
            else
            {
                // In both modes, a saved game goes straight to `TournamentMenu`. Without one, a
                // saved stage key loads the stage first. Otherwise `WPLTournamentMenu` opens.
                text = AutoSave.ReadFile();
                if (CONTROLLER.gameMode == "WPL")
                {
                    if (text != string.Empty && text != null)
                    {
                            TournamentMenu.instance.ShowMe();
                    }
                    else if (PlayerPrefs.HasKey("WPLTournamentStageList"))
                    {
                        LoadPlayerPrefs.instance.GetWPLTournamentStage();
                        TournamentMenu.instance.ShowMe();
                    }
                    else
                    {
                        WPLTournamentMenu.instance.ShowMe();
                    }
                }
                else if (CONTROLLER.gameMode == "FCL")
                {
                    if (text != string.Empty && text != null)
                    {
                            TournamentMenu.instance.ShowMe();
                    }
                    else if (PlayerPrefs.HasKey("FCLTournamentStageList"))
                    {
                        LoadPlayerPrefs.instance.GetWPLTournamentStage();
                        TournamentMenu.instance.ShowMe();
                    }
                    else
                    {
                        WPLTournamentMenu.instance.ShowMe();
                    }
                }
            }
        }
        else if (object.Equals(button.Data, 1))
        {
            text = AutoSave.ReadFile();
            if (text != string.Empty && text != null)
            {
                ShowSaveGamePopup();
            }
            else
            {
                CheckForTeam();
            }
        }
        else if (object.Equals(button.Data, 2))
        {
            // `Data` 2 opens the points table.
            PointsTable.instance.ShowMe();
        }
    }

    public void ShowSaveGamePopup()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/GameQuitConfirm");
        GameObject popup = (GameObject)GameObject.Instantiate(prefab);
        popup.name = "SaveGamePopup";
        popup.transform.localPosition = new Vector3(0f, 0f, 1f);
        if (QuitConfirm.instance != null)
        {
            QuitConfirm.instance.calledFrom = "WPLLeaguePage";
        }
    }

    /// <summary>
    /// Reads the scroller's snapped item rather than the `Control` argument; its `Index` picks the
    /// dot to light.
    /// </summary>
    public void UIScrollerSnapped(IUIObject Control)
    {
        UIListItemContainer snappedItem = LeagueScroller.SnappedItem as UIListItemContainer;
        CurrentItemSnapped = snappedItem.Index;
        Dots[CurrentItemSnapped].Value = true;
    }

    private void SetLeaguePage()
    {
        if (CONTROLLER.STORE != "facebook")
        {
            LoadPlayerPrefs.instance.GetTournamentList();
        }
        string text = null;
        string[] array = new string[2];
        int teamA = default(int);
        int teamB = default(int);
        string label = null;
        // One stored result per completed match, in match order, separated by '&'.
        string[] results = CONTROLLER.storedLeagueResult.Split("&"[0]);
        CurrentItemSnapped = CONTROLLER.GroupMatchID / 12;
        LeagueScroller.ScrollToItem(CurrentItemSnapped, 0f);
        // Every highlight is moved to z -10; only the current match's highlight is brought back to
        // z 0 below.
        for (int i = 0; i < HighlightBtn.Length; i++)
        {
            Vector3 localPosition = HighlightBtn[i].transform.localPosition;
            localPosition.z = -10f;
            HighlightBtn[i].transform.localPosition = localPosition;
        }
        for (int j = 0; j < LeagueMatches.Length; j++)
        {
            // Each entry reads "aXb", where a and b are positions in `WPLTeamList`. With
            // `WPLTeamList` {5,2,8,1}, "0X3" maps to `TeamList` indices 5 and 1.
            text = CONTROLLER.WPLLeagueMatches[j];
            array = text.Split("X"[0]);
            teamA = int.Parse(array[0]);
            teamB = int.Parse(array[1]);
            teamA = CONTROLLER.WPLTeamList[teamA];
            teamB = CONTROLLER.WPLTeamList[teamB];
            // Played matches are shrunk to 0.9 and show their stored result instead of the
            // pairing.
            if (j < CONTROLLER.GroupMatchID)
            {
                LeagueMatches[j].gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
                LeagueMatches[j].Text = results[j];
                continue;
            }
            if (j >= CONTROLLER.GroupMatchID)
            {
                // The current match sets both the `TeamList` indices and the `WPLTeamList`
                // positions used by later screens. Its page highlight is placed 17 left of and 3
                // below the label, at z 0.
                if (j == CONTROLLER.GroupMatchID)
                {
                    CONTROLLER.WPLTeamIndexA = teamA;
                    CONTROLLER.WPLTeamIndexB = teamB;
                    CONTROLLER.WPLPlayingTeamA = int.Parse(array[0]);
                    CONTROLLER.WPLPlayingTeamB = int.Parse(array[1]);
                    Vector3 localPosition = HighlightBtn[CurrentItemSnapped].transform.localPosition;
                    localPosition.x = LeagueMatches[j].gameObject.transform.localPosition.x - 17f;
                    HighlightBtn[CurrentItemSnapped].transform.localPosition = localPosition;
                    localPosition = HighlightBtn[CurrentItemSnapped].transform.localPosition;
                    localPosition.y = LeagueMatches[j].gameObject.transform.localPosition.y - 3f;
                    HighlightBtn[CurrentItemSnapped].transform.localPosition = localPosition;
                    localPosition = HighlightBtn[CurrentItemSnapped].transform.localPosition;
                    localPosition.z = 0f;
                    HighlightBtn[CurrentItemSnapped].transform.localPosition = localPosition;
                }
                // Each name is prefixed with the string form of a `Color`: the user's team gets
                // (1,1,0), other teams get (1,1,1), and the "Vs" separator gets (0,1,1).
                label = ((teamA != CONTROLLER.WPLMyTeamIndex) ? (new Color(1f, 1f, 1f) + CONTROLLER.TeamList[teamA].teamName) : (new Color(1f, 1f, 0f) + CONTROLLER.TeamList[teamA].teamName));
                label += new Color(0f, 1f, 1f) + "   Vs   ";
                label = ((teamB != CONTROLLER.WPLMyTeamIndex) ? (label + (new Color(1f, 1f, 1f) + CONTROLLER.TeamList[teamB].teamName)) : (label + (new Color(1f, 1f, 0f) + CONTROLLER.TeamList[teamB].teamName)));
                LeagueMatches[j].Text = label;
            }
        }
    }

    /// <summary>
    /// While `GroupMatchID` is below the number of league labels, this routes the next match the
    /// same way the final screen does. Once it is not, it closes the league and builds the
    /// play-offs.
    /// </summary>
    public void CheckForTeam()
    {
        if (CONTROLLER.GroupMatchID < LeagueMatches.Length)
        {
            if (CONTROLLER.WPLTeamIndexA == CONTROLLER.WPLMyTeamIndex)
            {
                CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexA;
                CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexB;
                TossPage.instance.ShowMe();
            }
            else if (CONTROLLER.WPLTeamIndexB == CONTROLLER.WPLMyTeamIndex)
            {
                CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexB;
                CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexA;
                TossPage.instance.ShowMe();
            }
            else
            {
                StartCoroutine(WPLLeagueRound.instance.ShowMe());
            }
            return;
        }
        // Entries of `SortedPointsTable` are used as positions in `WPLTeamList`; the first four
        // entries are taken as the qualifiers.
        GUIModel.instance.SortPointsTable();
        // If the user's team is among those four, it gets 200 power-up points, which are saved
        // immediately, and the scan stops.
        for (int i = 0; i < 4; i++)
        {
            if (CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[i]] == CONTROLLER.WPLMyTeamIndex)
            {
                CONTROLLER.PowerUpPoints += 200;
                SavePlayerPrefs.SetPowerUpPoints();
                userQualified = true;
                break;
            }
        }
        CONTROLLER.TournamentStage = 1;
        // Each tie is built as "teamA&teamB&-1&" with an empty last field. Qualifier 1 pairs
        // entries 0 and 1, the eliminator pairs entries 2 and 3, and qualifier 2 has no teams yet.
        string qualifier1 = string.Empty;
        qualifier1 += CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[0]];
        qualifier1 = qualifier1 + "&" + CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[1]];
        qualifier1 = qualifier1 + "&" + "-1";
        qualifier1 = qualifier1 + "&" + string.Empty;
        string eliminator = string.Empty;
        eliminator += CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[2]];
        eliminator = eliminator + "&" + CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[3]];
        eliminator = eliminator + "&" + "-1";
        eliminator = eliminator + "&" + string.Empty;
        string qualifier2 = "-1";
        qualifier2 = qualifier2 + "&" + "-1";
        qualifier2 = qualifier2 + "&" + "-1";
        qualifier2 = qualifier2 + "&" + string.Empty;
        // The saved value prefixes the stage, e.g. "1|4&9&-1&|2&6&-1&|-1&-1&-1&"; `PlayOffMode` at
        // 453 stores the same ties without that prefix.
        string newValue = string.Empty + CONTROLLER.TournamentStage + "|" + qualifier1 + "|" + eliminator + "|" + qualifier2;
        if (userQualified)
        {
            // The reward popup is placed at `SHOWPOS` with z 0.5, and the in-match caps are set to
            // 2.
            UserStarCaps.inMatchCaps = 2;
            CONTROLLER.PopupText = "Congratulations! For Entering into Play-offs, you earn " + 200 + " points and " + 2 + " caps.";
            GameObject prefab = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
            GameObject popup = (GameObject)GameObject.Instantiate(prefab);
            popup.name = "PopupHolder";
            popup.transform.localPosition = CONTROLLER.SHOWPOS;
            Vector3 localPosition = popup.transform.localPosition;
            localPosition.z = 0.5f;
            popup.transform.localPosition = localPosition;
        }
        CONTROLLER.TournamentStage = 1;
        CONTROLLER.PlayOffMode = qualifier1 + "|" + eliminator + "|" + qualifier2;
        // On the "facebook" store the stage string is sent through a coroutine on `PHPIntegrator`;
        // otherwise it is written to PlayerPrefs.
        if (CONTROLLER.STORE == "facebook")
        {
            StartCoroutine(PHPIntegrator.instance.SendAutoGenerateDetails(string.Empty, newValue, string.Empty));
        }
        else
        {
            SavePlayerPrefs.SetTournamentStage(newValue);
        }
        WPLPlayOff.instance.ShowMe();
    }

    public void BackKeySelected()
    {
        if (BackKeyEnable)
        {
            MenuSelected(MenuBtns[0]);
        }
    }

    public void KeySSelected()
    {
        if (ContinueKeyEnable)
        {
            MenuSelected(MenuBtns[1]);
        }
    }
}

/// <summary>
/// Match screen: shows the current pairing and lets the user pick a side to play, auto-generate the
/// result, or go back to the screen for the current stage.
/// </summary>
[Serializable]
public class WPLLeagueRound : MonoBehaviour
{
    [NonSerialized]
    public static WPLLeagueRound instance;

    public SpriteText MatchNumber;

    public SpriteText MatchTeams;

    public SpriteText TeamAName;

    public SpriteText TeamBName;

    public SpriteText titleText;

    public UIButton AutoGenerateBtn;

    public UIRadioBtn TeamABtn;

    public UIRadioBtn TeamBBtn;

    public bool BackKeyEnable;

    public UIButton[] MenuBtns;

    /// <summary>
    /// Stays false while `ShowMe` resets the radio buttons, so that reset cannot start a match
    /// through `ParticipateGame`.
    /// </summary>
    private bool canToggle;

    public WPLLeagueRound()
    {
    }

    protected void Awake()
    {
        instance = this;
        HideMe();
    }

    /// <summary>
    /// Sets an initial title from the stage; `ShowMe` overwrites it from `GroupMatchID` each time
    /// it runs.
    /// </summary>
    protected void Start()
    {
        if (CONTROLLER.TournamentStage == 0)
        {
            titleText.Text = "LEAGUE ROUND";
        }
        else
        {
            titleText.Text = "QUALIFIER";
        }
    }

    public void addEventListener()
    {
        for (int i = 0; i < MenuBtns.Length; i++)
        {
            MenuBtns[i].Data = i;
            MenuBtns[i].SetValueChangedDelegate(MenuSelected);
        }
        AutoGenerateBtn.SetValueChangedDelegate(AutoGenerateGame);
        TeamABtn.SetValueChangedDelegate(ParticipateGame);
        TeamBBtn.SetValueChangedDelegate(ParticipateGame);
    }

    /// <summary>
    /// Maps `QualifierMatchID` 45 to 48 to play-off titles; any other value gives null.
    /// </summary>
    private string CheckforTitle()
    {
        string result = null;
        if (CONTROLLER.QualifierMatchID == 45)
        {
            result = "QUALIFIER 1";
        }
        else if (CONTROLLER.QualifierMatchID == 46)
        {
            result = "ELIMINATOR";
        }
        else if (CONTROLLER.QualifierMatchID == 47)
        {
            result = "QUALIFIER 2";
        }
        else if (CONTROLLER.QualifierMatchID == 48)
        {
            result = "FINAL";
        }
        return result;
    }

    /// <summary>
    /// Hides and clears both radio buttons with toggling blocked. It waits briefly, then shows them
    /// again and re-enables toggling, so the user must pick afresh.
    /// </summary>
    public IEnumerator ShowMe()
    {
        // Match IDs below 45 are league matches; from 45 upward the play-off title applies.
        if (CONTROLLER.GroupMatchID < 45)
        {
            titleText.Text = "LEAGUE ROUND";
        }
        else
        {
            titleText.Text = CheckforTitle();
        }
        canToggle = false;
        TeamABtn.Hide(true);
        TeamBBtn.Hide(true);
        SetLeagueRound();
        gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        BackKeyEnable = true;
        TeamABtn.Value = false;
        TeamBBtn.Value = false;
        yield return new WaitForSeconds(0.001f);
        TeamABtn.Hide(false);
        TeamBBtn.Hide(false);
        canToggle = true;
    }

    public void HideMe()
    {
        BackKeyEnable = false;
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
    }

    private void SetLeagueRound()
    {
        string text = null;
        text = new Color(1f, 1f, 1f) + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
        text += new Color(0f, 1f, 1f) + " Vs ";
        text += new Color(1f, 1f, 1f) + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
        if (CONTROLLER.GroupMatchID < 45)
        {
            // Match numbers are shown one-based, e.g. `GroupMatchID` 44 displays "MATCH #45".
            MatchNumber.Text = "MATCH #" + (CONTROLLER.GroupMatchID + 1);
        }
        else
        {
            // Play-off matches number from `QualifierMatchID` instead, e.g. 45 displays "MATCH
            // #46".
            MatchNumber.Text = "MATCH #" + (CONTROLLER.QualifierMatchID + 1);
        }
        MatchTeams.Text = text;
        TeamAName.Text = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
        TeamBName.Text = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
    }

    /// <summary>
    /// Only `Data` 0 (back) is handled. It restores the screen for the current stage by moving it
    /// into view and enabling its keys, without calling its `ShowMe`, so that screen's contents are
    /// not rebuilt.
    /// </summary>
    public void MenuSelected(IUIObject Control)
    {
        UIButton button = Control as UIButton;
        if (button != null)
        {
            HideMe();
            if (object.Equals(button.Data, 0))
            {
                if (CONTROLLER.TournamentStage == 0)
                {
                    WPLLeaguePage.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
                    WPLLeaguePage.instance.BackKeyEnable = true;
                    WPLLeaguePage.instance.ContinueKeyEnable = true;
                }
                else if (CONTROLLER.TournamentStage == 1)
                {
                    WPLPlayOff.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
                    WPLPlayOff.instance.BackKeyEnable = true;
                    WPLPlayOff.instance.ContinueKeyEnable = true;
                }
                else if (CONTROLLER.TournamentStage == 2)
                {
                    WPLFinal.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
                    WPLFinal.instance.BackKeyEnable = true;
                    WPLFinal.instance.ContinueKeyEnable = true;
                }
            }
        }
    }

    /// <summary>
    /// Hides this screen and hands over to the auto-generate screen.
    /// </summary>
    public void AutoGenerateGame(IUIObject Control)
    {
        UIButton button = Control as UIButton;
        if (button != null)
        {
            HideMe();
            AutoGenerate.instance.ShowMe();
        }
    }

    /// <summary>
    /// Ignored until `canToggle` is set. If team A is selected the user plays A; any other state
    /// gives team B. The toss follows.
    /// </summary>
    public void ParticipateGame(IUIObject Control)
    {
        UIRadioBtn radioBtn = Control as UIRadioBtn;
        if (!(radioBtn != null) || !canToggle)
        {
            return;
        }
        HideMe();
        if (TeamABtn.Value)
        {
            CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexA;
            CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexB;
        }
        else
        {
            CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexB;
            CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexA;
        }
        TossPage.instance.ShowMe();
    }

    /// <summary>
    /// Hardware back acts like button 0 only while the screen is shown.
    /// </summary>
    public void BackKeySelected()
    {
        if (BackKeyEnable)
        {
            MenuSelected(MenuBtns[0]);
        }
    }
}
