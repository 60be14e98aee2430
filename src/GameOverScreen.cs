/*
 * Runs the end-of-match screen. When it is shown through Hide(false), it decides the result from
 * the scores in CONTROLLER.TeamList, fills the innings summary, the top-three performers and the
 * man of the match, and then updates tournament progress, profile counters and achievements.
 * DisPlayResult must run first, because it sets CONTROLLER.gameWonBy and MatchTie, which the later
 * steps read. In tournament play it hands off to the WCC knockout path or to the WPL/FCL league
 * and playoff path. Each path saves its progress as '|' and '&' delimited strings through
 * SavePlayerPrefs and keeps the last string in TournamentStageStr or WPLPointsTable for the
 * game-over upload.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Random = UnityEngine.Random;

[Serializable]
public class GameOverScreen : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the instance that woke last.
    /// </summary>
    [NonSerialized]
    public static GameOverScreen instance;

    /// <summary>
    /// The Data of these three buttons is set to 0, 1 and 2 in addEventListener and read back in
    /// LinkToPages to choose the page to open.
    /// </summary>
    public UIButton BattingScoreCardBtn;
    public UIButton BowlingScoreCardBtn;
    public UIButton MatchEarningsBtn;
    /// <summary>
    /// ContinueBtn calls GameQuit. Its label, ContinueText, switches between MENU, NEXT MATCH and
    /// HOME depending on play mode and tournament state.
    /// </summary>
    public UIButton ContinueBtn;

    public SpriteText ContinueText;
    /// <summary>
    /// Despite the names, MyTeamName/MyTeamScore show the side that batted first and
    /// OppTeamTxt/OppTeamScore the side that batted second; SetTeamInfo picks them that way.
    /// </summary>
    public SpriteText MyTeamName;
    public SpriteText MyTeamScore;
    public SpriteText OppTeamTxt;
    public SpriteText OppTeamScore;
    public SpriteText ManoftheMatch;
    public SpriteText MatchResultTxt;
    public UIStateToggleBtn Blocker;
    /// <summary>
    /// SetPlayerDetails indexes each of these eight arrays from 0 to 2, so every one needs at least
    /// three entries.
    /// </summary>
    public SpriteText[] MyTeamBatsmanName;
    public SpriteText[] MyTeamBatsmanScore;
    public SpriteText[] MyTeamBowlerName;
    public SpriteText[] MyTeamBowlerScore;
    public SpriteText[] OppTeamBatsmanName;
    public SpriteText[] OppTeamBatsmanScore;
    public SpriteText[] OppTeamBowlerName;
    public SpriteText[] OppTeamBowlerScore;

    /// <summary>
    /// These hold indices into a team's PlayerList for the best three performers, best first, with
    /// -1 marking an empty slot. SortPlayerForSummary rebuilds them on every call.
    /// </summary>
    int[] MyTopThreeBatsman = new int[3];
    int[] MyTopThreeBowler = new int[3];
    int[] OppTopThreeBatsman = new int[3];
    int[] OppTopThreeBowler = new int[3];

    /// <summary>
    /// These hold the last tournament progress string written to player prefs and the last WPL/FCL
    /// points table. Both are sent with the game-over upload and are cleared when a tournament
    /// ends.
    /// </summary>
    string TournamentStageStr = string.Empty;
    string WPLPointsTable = string.Empty;

    /// <summary>
    /// Set true in DisPlayResult when the scores are level. DecideManOfTheMatch and
    /// UpdateGameOverResult use it to tell a tie from a loss, because gameWonBy is 1 for both.
    /// </summary>
    public bool MatchTie;

    protected virtual void Awake()
    {
        instance = this;
        // Hide(true) only moves the screen to CONTROLLER.HIDEPOS. None of the result processing
        // runs until Hide(false) is called.
        Hide(true);
        ContinueText.Text = "MENU";
    }

    /// <summary>
    /// Awake does not call this, so the button callbacks and the blocker transparency are set only
    /// when other code invokes it.
    /// </summary>
    public virtual void addEventListener()
    {
        BattingScoreCardBtn.Data = 0;
        BattingScoreCardBtn.SetValueChangedDelegate(LinkToPages);

        BowlingScoreCardBtn.Data = 1;
        BowlingScoreCardBtn.SetValueChangedDelegate(LinkToPages);

        MatchEarningsBtn.Data = 2;
        MatchEarningsBtn.SetValueChangedDelegate(LinkToPages);

        ContinueBtn.SetValueChangedDelegate(GameQuit);

        // Makes the blocker 70% opaque by copying the material colour, changing its alpha and
        // writing it back. Color is a struct, so changing the copy alone would not affect the
        // material.
        Color col = Blocker.gameObject.renderer.material.color;
        col.a = 0.7f;
        Blocker.gameObject.renderer.material.color = col;
    }

    /// <summary>
    /// Order matters here. DisPlayResult sets gameWonBy, MatchTie and the tournament strings that
    /// DecideManOfTheMatch and the stats upload read. SetTeamInfo and SetPlayerDetails only read
    /// CONTROLLER data.
    /// </summary>
    public virtual void UpdateGameOver()
    {
        DisPlayResult();
        SetTeamInfo();
        SetPlayerDetails();
        DecideManOfTheMatch();
        MatchEarnings.instance.SetMatchEarnings();

        //Rate this app
        if (FacebookIntegrator.instance != null && !Application.isEditor)
            FacebookIntegrator.instance.RateThisApp();
    }

    /// <summary>
    /// Compares the two sides' total runs: the higher total wins and equal totals are a tie. The
    /// margin is counted in runs when the winner batted first and in wickets in hand when it
    /// chased. Example: totalWickets 10 and a chasing winner that lost 4 wickets gives 'won the
    /// match by 6 wickets'. A margin of 1 uses the singular 'run' or 'wicket'.
    /// </summary>
    void DisPlayResult()
    {
        // Holds the short form of the outcome, using the opponent's abbreviation. It is passed to
        // the WCC tournament update and to the game-over upload, while MatchResultTxt gets the
        // long form.
        string result = string.Empty;
        int myTeamScore = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores;
        int oppTeamScore = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores;
        int myTeamWicket = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets;
        int oppTeamWicket = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchWickets;
        string OppTeamFullName = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName;
        string OppTeamName = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].abbrevation;

        if (myTeamScore > oppTeamScore)
        {
            if (GoogleAnalyticsBinder.instance != null)
                GoogleAnalyticsBinder.instance.PostEvent("GameCompleted_Won");
            
            // A win credits 300 points through Scoreboard and records the same amount in
            // CurrencyPoints.WinningPoints. Losses and ties add nothing here.
            Scoreboard.instance.UpdatePointsCaps(300, 0);
            CurrencyPoints.WinningPoints = 300;
            // gameWonBy is 0 only for a user win; a loss and a tie both set it to 1.
            // facebookGameStatus is 1, 0 or -1 for a win, a loss or a tie.
            CONTROLLER.facebookGameStatus = 1;
            CONTROLLER.gameWonBy = 0;

            // meFirstBatting 1 means the user batted first and defended a total, so the winning
            // margin is in runs.
            if (CONTROLLER.meFirstBatting == 1)
            {
                if ((myTeamScore - oppTeamScore) <= 1)
                {
                    MatchResultTxt.Text = "You won the match by " + (myTeamScore - oppTeamScore) + " run";
                    result = "You won by " + (myTeamScore - oppTeamScore) + " run";
                }
                else
                {
                    MatchResultTxt.Text = "You won the match by " + (myTeamScore - oppTeamScore) + " runs";
                    result = "You won by " + (myTeamScore - oppTeamScore) + " runs";
                }
            }
            else
            {
                // The user chased, so wickets in hand are CONTROLLER.totalWickets minus the
                // wickets the user lost.
                if ((CONTROLLER.totalWickets - myTeamWicket) <= 1)
                {
                    MatchResultTxt.Text = "You won the match by " + (CONTROLLER.totalWickets - myTeamWicket) + " wicket";
                    result = "You won by " + (CONTROLLER.totalWickets - myTeamWicket) + " wicket";
                }
                else
                {
                    MatchResultTxt.Text = "You won the match by " + (CONTROLLER.totalWickets - myTeamWicket) + " wickets";
                    result = "You won by " + (CONTROLLER.totalWickets - myTeamWicket) + " wickets";
                }
            }
        }
        else if (myTeamScore < oppTeamScore)
        {
            if (GoogleAnalyticsBinder.instance != null)
                GoogleAnalyticsBinder.instance.PostEvent("GameCompleted_Lost");
            CONTROLLER.facebookGameStatus = 0;
            CONTROLLER.gameWonBy = 1;

            // meFirstBatting 0 means the opponent batted first and its margin is in runs.
            // Otherwise the opponent chased and wins by the wickets it still had.
            if (CONTROLLER.meFirstBatting == 0)
            {
                if ((oppTeamScore - myTeamScore) <= 1)
                {
                    MatchResultTxt.Text = OppTeamFullName + " won the match by " + (oppTeamScore - myTeamScore) + " run";
                    result = OppTeamName + " won by " + (oppTeamScore - myTeamScore) + " run";
                }
                else
                {
                    MatchResultTxt.Text = OppTeamFullName + " won the match by " + (oppTeamScore - myTeamScore) + " runs";
                    result = OppTeamName + " won by " + (oppTeamScore - myTeamScore) + " runs";
                }
            }
            else
            {
                if ((CONTROLLER.totalWickets - oppTeamWicket) <= 1)
                {
                    MatchResultTxt.Text = OppTeamFullName + " won the match by " + (CONTROLLER.totalWickets - oppTeamWicket) + " wicket";
                    result = OppTeamName + " won by " + (CONTROLLER.totalWickets - oppTeamWicket) + " wicket";
                }
                else
                {
                    MatchResultTxt.Text = OppTeamFullName + " won the match by " + (CONTROLLER.totalWickets - oppTeamWicket) + " wickets";
                    result = OppTeamName + " won by " + (CONTROLLER.totalWickets - oppTeamWicket) + " wickets";
                }
            }
        }
        else
        {
            // A tie sets the same gameWonBy as a loss, so MatchTie is what separates the two later
            // on.
            CONTROLLER.facebookGameStatus = -1;
            CONTROLLER.gameWonBy = 1;
            MatchTie = true;
            MatchResultTxt.Text = "Match Tied";
            result = "The match was tie";
        }

        // When PlayModeSelected is 1, the button reads NEXT MATCH and the mode's tournament
        // progress is advanced. Those updates may rewrite MatchResultTxt and ContinueText, so they
        // run after the text above is set.
        if (CONTROLLER.PlayModeSelected == 1)
        {
            ContinueText.Text = "NEXT MATCH";
            if (CONTROLLER.gameMode == "WCC")
                TournamentUpdates(result);
            else if (CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
                WPLTournamentUpdates();
        }
        else ContinueText.Text = "MENU";

        // These analytics events depend on gameMode alone and are posted whether or not a
        // tournament is running.
        if (CONTROLLER.gameMode == "WCC")
        {
            if (GoogleAnalyticsBinder.instance != null)
                GoogleAnalyticsBinder.instance.PostEvent("Completed_WCC");
        }
        else if (CONTROLLER.gameMode == "WPL")
        {
            if (GoogleAnalyticsBinder.instance != null)
                GoogleAnalyticsBinder.instance.PostEvent("Completed_WPL");
        }
        else if (CONTROLLER.gameMode == "FCL")
        {
            if (GoogleAnalyticsBinder.instance != null)
                GoogleAnalyticsBinder.instance.PostEvent("Completed_FCL");
        }

        // Runs last so that the upload inside it sees the tournament strings updated above.
        UpdateGameOverResult(result);
    }

    void SetTeamInfo()
    {
        int i, j;
        // i is the side that batted first and j the side that batted second, whichever of them is
        // the user's.
        if (CONTROLLER.meFirstBatting == 1)
        {
            i = CONTROLLER.myTeamIndex;
            j = CONTROLLER.opponentTeamIndex;
        }
        else
        {
            i = CONTROLLER.opponentTeamIndex;
            j = CONTROLLER.myTeamIndex;
        }

        MyTeamName.Text = CONTROLLER.TeamList[i].teamName.ToUpper();
        MyTeamScore.Text = GetScore(i);
        OppTeamTxt.Text = CONTROLLER.TeamList[j].teamName.ToUpper();
        OppTeamScore.Text = GetScore(j);     
        
        // In WPL and FCL the name labels are drawn at half width. Other modes reset the scale to
        // 1, so a previous WPL/FCL match does not leave the labels narrow.
        if (CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
        {
            MyTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1, 1);
            OppTeamTxt.gameObject.transform.localScale = new Vector3(0.5f, 1, 1);
        }
        else
        {
            MyTeamName.gameObject.transform.localScale = Vector3.one;
            OppTeamTxt.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Formats 'runs/wickets in overs.balls Overs' from the ball count. Example: 150 runs, 6
    /// wickets and 104 balls give '150/6 in 17.2 Overs'.
    /// </summary>
    string GetScore(int TeamID)
    {
        int TotalScore = CONTROLLER.TeamList[TeamID].currentMatchScores;
        int Wicket = CONTROLLER.TeamList[TeamID].currentMatchWickets;
        int Overcompleted = CONTROLLER.TeamList[TeamID].currentMatchBalls / 6;
        int Ball = CONTROLLER.TeamList[TeamID].currentMatchBalls % 6;

        return TotalScore + "/" + Wicket + " in " + Overcompleted + "." + Ball + " Overs";
    }

    /// <summary>
    /// The top row, the My* labels, shows the first innings: the batsmen of the side that batted
    /// first and the bowlers who bowled at them. The bottom row shows the second innings the same
    /// way. TeamID is the first-batting side and TeamIndex the second.
    /// </summary>
    void SetPlayerDetails()
    {
        int TeamID, TeamIndex;
        if (CONTROLLER.meFirstBatting == 1)
        {
            TeamID = CONTROLLER.myTeamIndex;
            TeamIndex = CONTROLLER.opponentTeamIndex;
        }
        else
        {
            TeamID = CONTROLLER.opponentTeamIndex;
            TeamIndex = CONTROLLER.myTeamIndex;
        }

        // Must run before the loop, because it refreshes the four top-three arrays that the loop
        // reads.
        SortPlayerForSummary();

        for (int i = 0; i < 3; i++)
        {
            // All eight labels are cleared first, so a slot holding -1 shows blank instead of text
            // left from an earlier match.
            MyTeamBatsmanName[i].Text = string.Empty;
            MyTeamBatsmanScore[i].Text = string.Empty;
            MyTeamBowlerName[i].Text = string.Empty;
            MyTeamBowlerScore[i].Text = string.Empty;

            OppTeamBatsmanName[i].Text = string.Empty;
            OppTeamBatsmanScore[i].Text = string.Empty;
            OppTeamBowlerName[i].Text = string.Empty;
            OppTeamBowlerScore[i].Text = string.Empty;

            if (MyTopThreeBatsman[i] >= 0)
            {
                MyTeamBatsmanName[i].Text = CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBatsman[i]].ScoreboardName;
                // The batting text is the runs, then '*' when the status is exactly 'not out',
                // then the balls faced in brackets, e.g. '45*(30)'.
                MyTeamBatsmanScore[i].Text = string.Empty + CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBatsman[i]].BatsmanList.RunsScored;
                if (CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBatsman[i]].BatsmanList.Status == "not out")
                    MyTeamBatsmanScore[i].Text += "*";
                MyTeamBatsmanScore[i].Text += "(" + CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBatsman[i]].BatsmanList.BallsPlayed + ")";
            }

            if (OppTopThreeBowler[i] >= 0)
            {
                // First-innings bowlers come from the second-batting side (OppTopThreeBowler),
                // since they bowled that innings. The text is wickets-runs conceded, e.g. '3-25'.
                MyTeamBowlerName[i].Text = CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBowler[i]].ScoreboardName;
                MyTeamBowlerScore[i].Text = string.Empty + CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBowler[i]].BowlerList.Wicket;
                MyTeamBowlerScore[i].Text += "-" + CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBowler[i]].BowlerList.RunsGiven;
            }

            if (OppTopThreeBatsman[i] >= 0)
            {
                OppTeamBatsmanName[i].Text = CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBatsman[i]].ScoreboardName;
                OppTeamBatsmanScore[i].Text = string.Empty + CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBatsman[i]].BatsmanList.RunsScored;
                if (CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBatsman[i]].BatsmanList.Status == "not out")
                    OppTeamBatsmanScore[i].Text += "*";
                OppTeamBatsmanScore[i].Text += "(" + CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBatsman[i]].BatsmanList.BallsPlayed + ")";
            }

            if (MyTopThreeBowler[i] >= 0)
            {
                // Second-innings bowlers come from the first-batting side's MyTopThreeBowler.
                OppTeamBowlerName[i].Text = CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBowler[i]].ScoreboardName;
                OppTeamBowlerScore[i].Text = string.Empty + CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBowler[i]].BowlerList.Wicket;
                OppTeamBowlerScore[i].Text += "-" + CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBowler[i]].BowlerList.RunsGiven;
            }
        }
    }

    /// <summary>
    /// Builds four ranked top-three lists in one pass over player indices. Batsmen are ranked by
    /// runs, with fewer balls faced breaking ties; bowlers by wickets, with fewer runs conceded
    /// breaking ties. Each player is inserted at the first slot it beats, the lower slots shift
    /// down and the third entry drops out. Players with 0 runs or 0 wickets are never placed, so
    /// slots can stay -1.
    /// </summary>
    void SortPlayerForSummary()
    {
        for (int i = 0; i < 3; i++)
        {
            // Reset to -1 on every call; without this, indices from the previous match would stay
            // in the ranking.
            MyTopThreeBatsman[i] = -1;
            MyTopThreeBowler[i] = -1;
            OppTopThreeBatsman[i] = -1;
            OppTopThreeBowler[i] = -1;
        }

        // Uses the same side selection as SetPlayerDetails: the 'My' arrays here hold the
        // first-batting side's players and the 'Opp' arrays the second-batting side's.
        int TeamID, TeamIndex;
        if (CONTROLLER.meFirstBatting == 1)
        {
            TeamID = CONTROLLER.myTeamIndex;
            TeamIndex = CONTROLLER.opponentTeamIndex;
        }
        else
        {
            TeamID = CONTROLLER.opponentTeamIndex;
            TeamIndex = CONTROLLER.myTeamIndex;
        }

        // The loop count comes from the PlayerList of CONTROLLER.BattingTeamIndex, but index i is
        // used in both TeamID's and TeamIndex's lists, so each must hold at least that many
        // players.
        for (int i = 0; i < CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList.Length; i++)
        {
            int CurrentScored = 0, CurrentBall = 0,
                PrevScored = 0, PrevBall = 0;

            //my team Batsman
            CurrentScored = CONTROLLER.TeamList[TeamID].PlayerList[i].BatsmanList.RunsScored;
            CurrentBall = CONTROLLER.TeamList[TeamID].PlayerList[i].BatsmanList.BallsPlayed;

            for (int j = 0; j < MyTopThreeBatsman.Length; j++)
            {
                if (MyTopThreeBatsman[j] > -1)
                {
                    PrevScored = CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBatsman[j]].BatsmanList.RunsScored;
                    // On equal runs the newcomer counts as one run higher if it faced fewer balls,
                    // so it ranks ahead. Example: both on 30, with the newcomer on 20 balls
                    // against 25, gives 31, which beats 30. With equal or more balls it is not
                    // placed here and is compared with the next slot.
                    if (CurrentScored == PrevScored && CurrentScored > 0)
                    {
                        PrevBall = CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBatsman[j]].BatsmanList.BallsPlayed;
                        if (CurrentBall < PrevBall)
                            CurrentScored++;
                    }
                }
                else PrevScored = 0;

                // An empty slot counts as 0, so any positive score fills it. Example: slots hold
                // 50, 30 and 20 runs and a 40 arrives. It fails slot 0, beats slot 1 and takes it;
                // 30 moves to slot 2 and 20 drops out.
                if (CurrentScored > PrevScored && CurrentScored > 0)
                {
                    // PrevScored is reused here to carry the displaced player index down the shift
                    // loop, not a score.
                    PrevScored = MyTopThreeBatsman[j];
                    MyTopThreeBatsman[j] = i;

                    for (int k = j + 1; k < MyTopThreeBatsman.Length; k++)
                    {
                        int temp = MyTopThreeBatsman[k];
                        MyTopThreeBatsman[k] = PrevScored;
                        PrevScored = temp;
                    }
                    // The break stops the newcomer from being inserted a second time in a lower
                    // slot.
                    break;
                }
            }

            //my team bowler
            CurrentScored = CONTROLLER.TeamList[TeamID].PlayerList[i].BowlerList.Wicket;
            // For bowlers the same variables hold wickets (CurrentScored) and runs conceded
            // (CurrentBall), so fewer runs conceded breaks a tie on wickets.
            CurrentBall = CONTROLLER.TeamList[TeamID].PlayerList[i].BowlerList.RunsGiven;

            for (int j = 0; j < MyTopThreeBowler.Length; j++)
            {
                if (MyTopThreeBowler[j] > -1)
                {
                    PrevScored = CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBowler[j]].BowlerList.Wicket;
                    if (CurrentScored == PrevScored && CurrentScored > 0)
                    {
                        PrevBall = CONTROLLER.TeamList[TeamID].PlayerList[MyTopThreeBowler[j]].BowlerList.RunsGiven;
                        if (CurrentBall < PrevBall)
                            CurrentScored++;
                    }
                }
                else PrevScored = 0;

                if (CurrentScored > PrevScored && CurrentScored > 0)
                {
                    PrevScored = MyTopThreeBowler[j];
                    MyTopThreeBowler[j] = i;

                    for (int k = j + 1; k < MyTopThreeBowler.Length; k++)
                    {
                        int temp = MyTopThreeBowler[k];
                        MyTopThreeBowler[k] = PrevScored;
                        PrevScored = temp;
                    }
                    break;
                }
            }

            //opp team batsman
            CurrentScored = CONTROLLER.TeamList[TeamIndex].PlayerList[i].BatsmanList.RunsScored;
            // This is the same insertion, for the second-batting side's batsmen.
            CurrentBall = CONTROLLER.TeamList[TeamIndex].PlayerList[i].BatsmanList.BallsPlayed;

            for (int j = 0; j < OppTopThreeBatsman.Length; j++)
            {
                if (OppTopThreeBatsman[j] > -1)
                {
                    PrevScored = CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBatsman[j]].BatsmanList.RunsScored;
                    if (CurrentScored == PrevScored && CurrentScored > 0)
                    {
                        PrevBall = CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBatsman[j]].BatsmanList.BallsPlayed;
                        if (CurrentBall < PrevBall)
                            CurrentScored++;
                    }
                }
                else PrevScored = 0;

                if (CurrentScored > PrevScored && CurrentScored > 0)
                {
                    PrevScored = OppTopThreeBatsman[j];
                    OppTopThreeBatsman[j] = i;

                    for (int k = j + 1; k < OppTopThreeBatsman.Length; k++)
                    {
                        int temp = OppTopThreeBatsman[k];
                        OppTopThreeBatsman[k] = PrevScored;
                        PrevScored = temp;
                    }
                    break;
                }
            }

            //opp team bowler
            CurrentScored = CONTROLLER.TeamList[TeamIndex].PlayerList[i].BowlerList.Wicket;
            // This is the same insertion, for the second-batting side's bowlers.
            CurrentBall = CONTROLLER.TeamList[TeamIndex].PlayerList[i].BowlerList.RunsGiven;

            for (int j = 0; j < OppTopThreeBowler.Length; j++)
            {
                if (OppTopThreeBowler[j] > -1)
                {
                    PrevScored = CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBowler[j]].BowlerList.Wicket;
                    if (CurrentScored == PrevScored && CurrentScored > 0)
                    {
                        PrevBall = CONTROLLER.TeamList[TeamIndex].PlayerList[OppTopThreeBowler[j]].BowlerList.RunsGiven;
                        if (CurrentBall < PrevBall)
                            CurrentScored++;
                    }
                }
                else PrevScored = 0;

                if (CurrentScored > PrevScored && CurrentScored > 0)
                {
                    PrevScored = OppTopThreeBowler[j];
                    OppTopThreeBowler[j] = i;

                    for (int k = j + 1; k < OppTopThreeBowler.Length; k++)
                    {
                        int temp = OppTopThreeBowler[k];
                        OppTopThreeBowler[k] = PrevScored;
                        PrevScored = temp;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A win takes the best player of the user's team and a loss the best of the opponent. On a
    /// tie, each team's best is scored with GetPoints and the higher score wins, with the user's
    /// player kept on equal points. A PlayerID of -1, when no player scored points, leaves the
    /// label blank.
    /// </summary>
    void DecideManOfTheMatch()
    {
        int TeamID, PlayerID;
        if (CONTROLLER.gameWonBy == 0)
        {
            TeamID = CONTROLLER.myTeamIndex;
            PlayerID = GetManOfTheMatch(TeamID);
        }
        else if (!MatchTie)
        {
            TeamID = CONTROLLER.opponentTeamIndex;
            PlayerID = GetManOfTheMatch(TeamID);
        }
        else
        {
            //If match get tie
            TeamID = CONTROLLER.myTeamIndex;
            PlayerID = GetManOfTheMatch(TeamID);
            int myPID = PlayerID;
            float myPoint = GetPoints(TeamID, PlayerID);

            // If oppPoint is higher, TeamID and PlayerID keep the opponent's values set here.
            TeamID = CONTROLLER.opponentTeamIndex;
            PlayerID = GetManOfTheMatch(TeamID);
            float oppPoint = GetPoints(TeamID, PlayerID);

            if (myPoint >= oppPoint)
            {
                TeamID = CONTROLLER.myTeamIndex;
                PlayerID = myPID;
            }
        }

        if (PlayerID > -1)
            ManoftheMatch.Text = "Man of the Match: " + CONTROLLER.TeamList[TeamID].PlayerList[PlayerID].PlayerName + " (" + CONTROLLER.TeamList[TeamID].teamName + ")";
        else ManoftheMatch.Text = string.Empty;
    }

    /// <summary>
    /// Scans the team in PlayerList order, keeping the highest positive points. An exact tie on
    /// points goes to CompareBestPlayer, and the earlier player stays unless it returns true.
    /// Returns -1 when no player has more than 0 points.
    /// </summary>
    int GetManOfTheMatch(int TeamID)
    {
        int Index = -1;
        int TotalPlayer = CONTROLLER.TeamList[TeamID].PlayerList.Length;
        float point = 0, playerPoint = 0;
        
        for (int i = 0; i < TotalPlayer; i++)
        {
            playerPoint = GetPoints(TeamID, i);
            // point is above 0 only after Index has been set, so CompareBestPlayer always receives
            // a valid previous index.
            if (playerPoint == point && playerPoint > 0)
            {
                if (CompareBestPlayer(TeamID, i, Index))
                {
                    Index = i;
                    point = playerPoint;
                }
            }
            else if (playerPoint > point && playerPoint > 0)
            {
                Index = i;
                point = playerPoint;
            }
        }
        return Index;
    }

    /// <summary>
    /// Points are runs × 0.2 plus wickets × 3, so one wicket is worth 15 runs. Example: 50 runs and
    /// no wickets give 10.0, while 10 runs and 3 wickets give 11.0 and rank higher. A PlayerID of
    /// -1 scores 0.
    /// </summary>
    float GetPoints(int TeamID, int PlayerID)
    {
        if (PlayerID > -1)
        {
            int scored = CONTROLLER.TeamList[TeamID].PlayerList[PlayerID].BatsmanList.RunsScored;
            int wicket = CONTROLLER.TeamList[TeamID].PlayerList[PlayerID].BowlerList.Wicket;

            float point = (scored * 0.2f) + (wicket * 3);
            return point;
        }
        else return 0;
    }

    /// <summary>
    /// Breaks an exact tie on points. Each player is typed AllRounder (runs and wickets), Batsman
    /// (runs only) or Bowler (wickets only). An all-rounder beats any other type, a batsman beats a
    /// bowler, two batsmen or two all-rounders go to fewer balls faced, and two bowlers go to fewer
    /// runs conceded. Every other case, including equal figures and a bowler against a batsman,
    /// returns false and keeps the earlier player.
    /// </summary>
    bool CompareBestPlayer(int TeamID, int CurrPlayerID, int PrevPlayerID)
    {
        bool isBest = false;
        string CurrPlayerType = null, PrevPlayerType = null;
        int CurrPlayerBall = 0, PrevPlayerBall = 0,
            CurrPlayerRunsGiven = 0, PrevPlayerRunsGiven = 0;
        int Score = 0, Wicket = 0;

        CurrPlayerBall = CONTROLLER.TeamList[TeamID].PlayerList[CurrPlayerID].BatsmanList.BallsPlayed;
        PrevPlayerBall = CONTROLLER.TeamList[TeamID].PlayerList[PrevPlayerID].BatsmanList.BallsPlayed;
        CurrPlayerRunsGiven = CONTROLLER.TeamList[TeamID].PlayerList[CurrPlayerID].BowlerList.RunsGiven;
        PrevPlayerRunsGiven = CONTROLLER.TeamList[TeamID].PlayerList[PrevPlayerID].BowlerList.RunsGiven;

        Score = CONTROLLER.TeamList[TeamID].PlayerList[CurrPlayerID].BatsmanList.RunsScored;
        Wicket = CONTROLLER.TeamList[TeamID].PlayerList[CurrPlayerID].BowlerList.Wicket;
        if (Score > 0 && Wicket > 0) CurrPlayerType = "AllRounder";
        else if (Score > 0) CurrPlayerType = "Batsman";
        else if (Wicket > 0) CurrPlayerType = "Bowler";

        Score = CONTROLLER.TeamList[TeamID].PlayerList[PrevPlayerID].BatsmanList.RunsScored;
        Wicket = CONTROLLER.TeamList[TeamID].PlayerList[PrevPlayerID].BowlerList.Wicket;
        if (Score > 0 && Wicket > 0) PrevPlayerType = "AllRounder";
        else if (Score > 0) PrevPlayerType = "Batsman";
        else if (Wicket > 0) PrevPlayerType = "Bowler";

        if (CurrPlayerType == "AllRounder" && PrevPlayerType != "AllRounder")
            isBest = true;
        else if (PrevPlayerType == "AllRounder" && CurrPlayerType != "AllRounder")
            isBest = false;
        else if (CurrPlayerType == "Batsman" && PrevPlayerType == "Batsman")
        {
            if (CurrPlayerBall < PrevPlayerBall) isBest = true;
        }
        else if (CurrPlayerType == "Bowler" && PrevPlayerType == "Bowler")
        {
            if (CurrPlayerRunsGiven < PrevPlayerRunsGiven) isBest = true;
        }
        else if (CurrPlayerType == "Batsman" && PrevPlayerType == "Bowler")
            isBest = true;
        else if (CurrPlayerType == "AllRounder" && PrevPlayerType == "AllRounder" && CurrPlayerBall < PrevPlayerBall)
            isBest = true;

        return isBest;
    }

    /// <summary>
    /// Advances WCC progress. In the group stage (stage 0) each result is added to
    /// storedLeagueResult and the win count and GroupMatchID advance. While group matches remain,
    /// the state is saved as 'stage|wins|nextMatchID|results' and the league page opens. After the
    /// last group match, and in every later stage, qualification is checked instead.
    /// </summary>
    public virtual void TournamentUpdates(string result)
    {
        string TournamentResult = null;

        if (CONTROLLER.TournamentStage == 0)
        {
            TournamentResult = CONTROLLER.TournamentStage + "|";
            // The short result is stored against the user's schedule entry for the current group
            // match before GroupMatchID moves on.
            CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList[CONTROLLER.GroupMatchID].resultStr = result;

            if (CONTROLLER.gameWonBy == 0)
            {
                CONTROLLER.previousWinCount++;
                TournamentResult += (CONTROLLER.previousWinCount + "|");
            }
            else TournamentResult += (CONTROLLER.previousWinCount + "|");
            CONTROLLER.storedLeagueResult += result + "&";

            CONTROLLER.GroupMatchID++;
            // When GroupMatchID reaches the number of scheduled matches, the group stage is over.
            // Nothing is saved here then; the qualification path writes the next save or ends the
            // tournament.
            if (CONTROLLER.GroupMatchID < CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList.Length)
            {
                // Example: the second group match is won with one earlier win. previousWinCount
                // becomes 2, GroupMatchID goes from 1 to 2, and the save is '0|2|2|r1&r2&'.
                TournamentResult += (CONTROLLER.GroupMatchID + "|");
                TournamentResult += CONTROLLER.storedLeagueResult;
                this.TournamentStageStr = TournamentResult;
                SavePlayerPrefs.SetTournamentStage(TournamentResult);
                CONTROLLER.currentPageIndex = 10;  //Back to League Page
                CONTROLLER.CurrentMenu = "League";
            }
            else CheckQualificationForNextRound();
        }
        else CheckQualificationForNextRound();
    }

    /// <summary>
    /// Puts the congratulation text for rounds 0 to 3 into CONTROLLER.PopupText, then creates the
    /// popup prefab from Resources and places it at CONTROLLER.SHOWPOS with z set to 0.5. Any other
    /// round leaves PopupText unchanged. The amounts in the text are written out literally and
    /// equal those credited in CheckQualificationForNextRound and WPLTournamentUpdates.
    /// </summary>
    void PointsEarnedForEnteringIntoNextRound(int round)
    {
        if (round == 0)
            CONTROLLER.PopupText = "Congratulations! For entering into quater final, you earn " + 200 + " points and " + 2 + " caps.";
        else if (round == 1)
            CONTROLLER.PopupText = "Congratulations! For entering into semi final, you earn " + 300 + " points and " + 3 + " caps.";
        else if (round == 2)
            CONTROLLER.PopupText = "Congratulations! For entering into final, you earn " + 500 + " points and " + 5 + " caps.";
        else if (round == 3)
            CONTROLLER.PopupText = "Congratulations! For winning the final, you earn " + 1000 + " points and " + 10 + " caps.";

        GameObject prefab = null, PopUpHolder;
        prefab = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
        PopUpHolder = (GameObject)Instantiate(prefab);
        // Renames the clone so it no longer carries Unity's default '(Clone)' suffix.
        PopUpHolder.name = "PopupHolder";

        PopUpHolder.transform.localPosition = CONTROLLER.SHOWPOS;
        // The position is set and then read back so that only z changes; Vector3 is a struct, so
        // it is changed as a copy and written back.
        Vector3 pos = PopUpHolder.transform.localPosition;
        pos.z = 0.5f;
        PopUpHolder.transform.localPosition = pos;
    }

    /// <summary>
    /// Stage 0 (the group stage) qualifies when the win count reaches
    /// CONTROLLER.NextRoundQualification, while stages 1 to 3 need a win in the current match.
    /// Qualifying credits 200, 300 or 500 points with 2, 3 or 5 caps, draws the next round and
    /// shows the popup. Winning stage 3 credits 1000 points and 10 caps and counts a tournament
    /// win. Failing at any stage, and finishing stage 3 either way, ends the tournament through
    /// TournamentCompleted.
    /// </summary>
    void CheckQualificationForNextRound()
    {
        if (CONTROLLER.TournamentStage == 0)
        {
            if (CONTROLLER.previousWinCount >= CONTROLLER.NextRoundQualification)
            {
                Scoreboard.instance.UpdatePointsCaps(200, 0);
                CurrencyPoints.RoundEntryPoints = 200;
                UserStarCaps.NextRoundEntryCaps = 2;
                MatchResultTxt.Text += "\n" + "You have qualified for the quater finals of WCC";
                GameModel.instance.PlayCommentarySound("Conclusion/NextRound");
                // PickNextRoundTeamList advances CONTROLLER.TournamentStage, so the popup round is
                // passed as a constant rather than read from the stage afterwards.
                PickNextRoundTeamList();
                PointsEarnedForEnteringIntoNextRound(0);
            }
            else
            {
                // The text is replaced, not appended, so the match result line is not shown on
                // elimination.
                MatchResultTxt.Text = "TOUGH LUCK! YOU ARE OUT OF THE TOURNAMENT." + "\n" + "BETTER LUCK NEXT TIME.";
                TournamentCompleted();
            }
        }
        else if (CONTROLLER.TournamentStage == 1)
        {
            if (CONTROLLER.gameWonBy == 0)
            {
                Scoreboard.instance.UpdatePointsCaps(300, 0);
                CurrencyPoints.RoundEntryPoints = 300;
                UserStarCaps.NextRoundEntryCaps = 3;
                MatchResultTxt.Text += "\n" + "You have qualified for the semi finals of WCC";
                GameModel.instance.PlayCommentarySound("Conclusion/NextRound");
                PickNextRoundTeamList();
                PointsEarnedForEnteringIntoNextRound(1);
            }
            else
            {
                MatchResultTxt.Text = "TOUGH LUCK! YOU ARE OUT OF THE TOURNAMENT." + "\n" + "BETTER LUCK NEXT TIME.";
                TournamentCompleted();
            }
        }
        else if (CONTROLLER.TournamentStage == 2)
        {
            if (CONTROLLER.gameWonBy == 0)
            {
                Scoreboard.instance.UpdatePointsCaps(500, 0);
                CurrencyPoints.RoundEntryPoints = 500;
                UserStarCaps.NextRoundEntryCaps = 5;
                MatchResultTxt.Text += "\n" + "You have qualified for the finals of WCC";
                GameModel.instance.PlayCommentarySound("Conclusion/NextRound");
                PickNextRoundTeamList();
                PointsEarnedForEnteringIntoNextRound(2);
            }
            else
            {
                MatchResultTxt.Text = "TOUGH LUCK! YOU ARE OUT OF THE TOURNAMENT." + "\n" + "BETTER LUCK NEXT TIME.";
                TournamentCompleted();
            }
        }
        else if (CONTROLLER.TournamentStage == 3)
        {
            if (CONTROLLER.gameWonBy == 0)
            {
                Scoreboard.instance.UpdatePointsCaps(1000, 0);
                CurrencyPoints.RoundEntryPoints = 1000;
                UserStarCaps.NextRoundEntryCaps = 10;
                GameModel.instance.PlayCommentarySound("Conclusion/TournamentWinner");
                MatchResultTxt.Text = "CONGRATULATIONS! YOU ARE THE CHAMPIONS OF WCC";
                CONTROLLER.TournamentWonCount++;
                PointsEarnedForEnteringIntoNextRound(3);
            }
            else
            {
                MatchResultTxt.Text = "TOUGH LUCK! YOU ARE OUT OF THE TOURNAMENT." + "\n" + "BETTER LUCK NEXT TIME.";
                GameModel.instance.PlayCommentarySound("Conclusion/TournamentRunner");
            }
            // Runs after the final whatever its outcome.
            TournamentCompleted();
        }
    }

    /// <summary>
    /// Clears the WCC saved key of a WCC tournament and resets all tournament counters so the next
    /// tournament starts from the group stage.
    /// </summary>
    void TournamentCompleted()
    {
        // Replaces the NEXT MATCH label set in DisPlayResult.
        ContinueText.Text = "HOME";
        if (CONTROLLER.gameMode == "WCC")
            PlayerPrefs.DeleteKey("TournamentStageList");
        CONTROLLER.CurrentMenu = "MainMenu";
        CONTROLLER.TournamentStart = false;
        // Setting PlayModeSelected to 0 also means UpdateGameOverResult, which runs afterwards,
        // saves achievements and profile, since it skips those only in mode 2.
        CONTROLLER.PlayModeSelected = 0;
        CONTROLLER.currentPageIndex = 1;
        CONTROLLER.TournamentStage = 0;
        CONTROLLER.previousWinCount = 0;
        CONTROLLER.GroupMatchID = 0;
        CONTROLLER.storedLeagueResult = string.Empty;
        this.TournamentStageStr = string.Empty;
        this.WPLPointsTable = string.Empty;
    }

    /// <summary>
    /// Dispatches on the stage just completed, and each picker advances TournamentStage by one.
    /// Stage 3 has no next round.
    /// </summary>
    void PickNextRoundTeamList()
    {
        if (CONTROLLER.TournamentStage == 0)
            PickQuaterFinalist();
        else if (CONTROLLER.TournamentStage == 1)
            PickSemiFinalist();
        else if (CONTROLLER.TournamentStage == 2)
            PickFinalist();
    }

    /// <summary>
    /// Draws the eight quarter-finalists from teams ranked 8 or better: four per group, with the
    /// user's team at slot 6 minus its wins in its own group. Example: 4 group wins put the user in
    /// slot 2. The user is placed only with 3 to 6 wins; otherwise its slot index is never reached.
    /// </summary>
    void PickQuaterFinalist()
    {
        int i;
        int NoOfWinningTeam = 6 - CONTROLLER.previousWinCount;

        // rank is stored as text and parsed, so a non-numeric rank makes int.Parse throw
        // FormatException.
        int currTeamRank = int.Parse(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].rank);
        string currTeamGroup = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamGroup;

        Array SelectedTeamA = new Array(), SelectedTeamB = new Array();

        //Get selected teams for both group
        for (i = 0; i < CONTROLLER.TeamList.Length; i++)
        {
            int rank = int.Parse(CONTROLLER.TeamList[i].rank);
            string grp = CONTROLLER.TeamList[i].teamGroup;

            // Any group value other than 'A' is treated as group B.
            if (rank <= 8 && i != CONTROLLER.myTeamIndex)
            {
                if (grp == "A") SelectedTeamA.Push(i);
                else SelectedTeamB.Push(i);
            }
        }

        //remove one team that is not qualified
        int randTeam;
        if (currTeamGroup == "A")
        {
            // A user team ranked outside the top 8 takes a place from its own group, so one random
            // candidate from that group is dropped.
            if (currTeamRank > 8)
            {
                randTeam = Random.Range(0, SelectedTeamA.length);
                SelectedTeamA.RemoveAt(randTeam);
            }
        }
        else
        {
            if (currTeamRank > 8)
            {
                randTeam = Random.Range(0, SelectedTeamB.length);
                SelectedTeamB.RemoveAt(randTeam);
            }
        }
        
        //only four teams are qualified from a group
        Array UpdatedGroupA = new Array(), UpdatedGroupB = new Array();
        // Fills four slots per group. At the user's slot the user fills its own group and a random
        // candidate fills the other. Every other slot takes a random candidate from each group.
        // Each pick is removed, so no team is chosen twice, and each group must still hold a
        // candidate when it is drawn from.
        for (int j = 0; j < 4; j++)
        {
            if (j == NoOfWinningTeam)
            {
                if (currTeamGroup == "A")
                {
                    UpdatedGroupA.Push(CONTROLLER.myTeamIndex);
                    randTeam = Random.Range(0, SelectedTeamB.length);
                    UpdatedGroupB.Push(SelectedTeamB[randTeam]);
                    SelectedTeamB.RemoveAt(randTeam);
                }
                else
                {
                    UpdatedGroupB.Push(CONTROLLER.myTeamIndex);
                    randTeam = Random.Range(0, SelectedTeamA.length);
                    UpdatedGroupA.Push(SelectedTeamA[randTeam]);
                    SelectedTeamA.RemoveAt(randTeam);
                }
            }
            else
            {
                randTeam = Random.Range(0, SelectedTeamA.length);
                UpdatedGroupA.Push(SelectedTeamA[randTeam]);
                SelectedTeamA.RemoveAt(randTeam);

                randTeam = Random.Range(0, SelectedTeamB.length);
                UpdatedGroupB.Push(SelectedTeamB[randTeam]);
                SelectedTeamB.RemoveAt(randTeam);
            }
        }

        //pair the teams to play next round
        SelectedTeamA = UpdatedGroupA;
        SelectedTeamB = UpdatedGroupB;
        Array Result = new Array();
        // Interleaves the groups as A0, B0, A1, B1 and so on, so the list holds eight team indices
        // and positions p and 7 - p meet in the quarter-finals.
        for (i = 0; i < SelectedTeamB.length; i++)
        {
            Result.Push(SelectedTeamA[i]);
            Result.Push(SelectedTeamB[i]);
        }

        string ListStr = Result.Join("&");
        CONTROLLER.QuaterFinalList = ListStr;

        //Get team ranking position
        int myTeamPosition;
        // Example: a user in group B at slot 2 sits at position 5 and meets position 2, which is
        // group A's slot 1.
        if (currTeamGroup == "A") myTeamPosition = 2 * NoOfWinningTeam;
        else myTeamPosition = 2 * NoOfWinningTeam + 1;
        int oppTeamPosition = 8 - myTeamPosition - 1;

        CONTROLLER.CurrentMenu = "Quater";
        CONTROLLER.currentPageIndex = 11;
        CONTROLLER.TournamentStage = 1;

        CONTROLLER.myTeamPosition = myTeamPosition;
        CONTROLLER.oppTeamPosition = oppTeamPosition;

        string TournamentResult = string.Empty;
        // Saved as 'stage|myPos|oppPos|t0&...&t7', with the stage already set to 1.
        TournamentResult += CONTROLLER.TournamentStage + "|";
        TournamentResult += myTeamPosition + "|";
        TournamentResult += oppTeamPosition + "|";
        TournamentResult += CONTROLLER.QuaterFinalList;
        TournamentStageStr = TournamentResult;
        SavePlayerPrefs.SetTournamentStage(TournamentResult);
    }

    /// <summary>
    /// Splits the eight quarter-final indices into even positions (firstHalf) and odd positions
    /// (secondHalf), then reverses secondHalf. Pair i is then positions 2i and 7 - 2i: 0v7, 2v5,
    /// 4v3 and 6v1, matching the quarter-final pairing. The user's team advances from its pair,
    /// since this runs only after a win, and every other pair gets a coin-flip winner.
    /// </summary>
    void PickSemiFinalist()
    {
        string TempArrayStr = CONTROLLER.QuaterFinalList;
        string[] quarterFinalists = TempArrayStr.Split('&');

        Array firstHalf = new Array(), secondHalf = new Array();

        int i, ID, TeamPosition = 0;
        for (i = 0; i < quarterFinalists.Length / 2; i++)
        {
            ID = i * 2;
            firstHalf.Push(int.Parse(quarterFinalists[ID]));
            secondHalf.Push(int.Parse(quarterFinalists[ID + 1]));
        }
        secondHalf.Reverse();

        Array UpdatedQuaterList = new Array();
        for (i = 0; i < 4; i++)
        {
            // object.Equals compares the boxed int from int.Parse with the team index by value.
            if (object.Equals(firstHalf[i], CONTROLLER.myTeamIndex))
            {
                TeamPosition = i;
                UpdatedQuaterList.Push(firstHalf[i]);
            }
            else if (object.Equals(secondHalf[i], CONTROLLER.myTeamIndex))
            {
                TeamPosition = i;
                UpdatedQuaterList.Push(secondHalf[i]);
            }
            else
            {
                if (Random.Range(0, 2) == 0) UpdatedQuaterList.Push(firstHalf[i]);
                else UpdatedQuaterList.Push(secondHalf[i]);
            }
        }

        string ListStr = UpdatedQuaterList.Join("&");
        CONTROLLER.SemiFinalList = ListStr;
        // Semi-final positions pair p with 3 - p, that is 0v3 and 1v2.
        int oppTeamPosition = 4 - TeamPosition - 1;

        CONTROLLER.CurrentMenu = "Semi";
        CONTROLLER.currentPageIndex = 12;
        CONTROLLER.TournamentStage = 2;

        CONTROLLER.myTeamPosition = TeamPosition;
        CONTROLLER.oppTeamPosition = oppTeamPosition;

        string TournamentResult = string.Empty;
        // Saved as 'stage|pos|oppPos|four indices', with the stage now 2.
        TournamentResult += CONTROLLER.TournamentStage + "|";
        TournamentResult += TeamPosition + "|";
        TournamentResult += oppTeamPosition + "|";
        TournamentResult += CONTROLLER.SemiFinalList;
        TournamentStageStr = TournamentResult;
        SavePlayerPrefs.SetTournamentStage(TournamentResult);
    }

    /// <summary>
    /// Makes the same draw for the two semi-finals. The pairs are positions 0v3 and 2v1 of the
    /// semi-final list, and the two winners form FinalList, where position p meets 1 - p.
    /// </summary>
    void PickFinalist()
    {
        string TempArrayStr = CONTROLLER.SemiFinalList;
        string[] semiFinalists = TempArrayStr.Split('&');

        Array firstHalf = new Array(), secondHalf = new Array();

        int i, ID, TeamPosition = 0;
        for (i = 0; i < semiFinalists.Length / 2; i++)
        {
            ID = i * 2;
            firstHalf.Push(int.Parse(semiFinalists[ID]));
            secondHalf.Push(int.Parse(semiFinalists[ID + 1]));
        }
        secondHalf.Reverse();

        Array UpdatedQuaterList = new Array();
        for (i = 0; i < 2; i++)
        {
            if (object.Equals(firstHalf[i], CONTROLLER.myTeamIndex))
            {
                TeamPosition = i;
                UpdatedQuaterList.Push(firstHalf[i]);
            }
            else if (object.Equals(secondHalf[i], CONTROLLER.myTeamIndex))
            {
                TeamPosition = i;
                UpdatedQuaterList.Push(secondHalf[i]);
            }
            else
            {
                if (Random.Range(0, 2) == 0) UpdatedQuaterList.Push(firstHalf[i]);
                else UpdatedQuaterList.Push(secondHalf[i]);
            }
        }

        string ListStr = UpdatedQuaterList.Join("&");
        CONTROLLER.FinalList = ListStr;
        int oppTeamPosition = 2 - TeamPosition - 1;

        CONTROLLER.CurrentMenu = "Final";
        CONTROLLER.currentPageIndex = 13;
        CONTROLLER.TournamentStage = 3;

        CONTROLLER.myTeamPosition = TeamPosition;
        CONTROLLER.oppTeamPosition = oppTeamPosition;

        string TournamentResult = string.Empty;
        TournamentResult += CONTROLLER.TournamentStage + "|";
        TournamentResult += TeamPosition + "|";
        TournamentResult += oppTeamPosition + "|";
        TournamentResult += CONTROLLER.FinalList;
        TournamentStageStr = TournamentResult;
        SavePlayerPrefs.SetTournamentStage(TournamentResult);
    }

    /// <summary>
    /// Hides this screen and opens the page chosen by the button's Data from addEventListener: 0
    /// opens the batting card, 1 the bowling card and 2 the earnings. A sender that is not a
    /// UIButton is ignored.
    /// </summary>
    public virtual void LinkToPages(IUIObject Control)
    {
        UIButton temp = Control as UIButton;
        if (temp != null)
        {
            GameModel.instance.UpdateAction(-1);
            Hide(true);

            // object.Equals matches the boxed int in Data by value.
            if (object.Equals(temp.Data, 0)) BattingScoreCard.instance.Hide(false);
            else if (object.Equals(temp.Data, 1)) BowlingScoreCard.instance.Hide(false);
            else if (object.Equals(temp.Data, 2)) MatchEarnings.instance.ShowMe();
        }
    }

    public virtual void GameQuit(IUIObject Control)
    {
        GameModel.instance.UpdateAction(-1);
        GameModel.instance.GameQuitted();
    }

    /// <summary>
    /// true only moves the screen to HIDEPOS. false marks the game completed and runs the full
    /// UpdateGameOver before moving the screen to SHOWPOS. Each Hide(false) therefore processes the
    /// result again, including the stat counters and tournament progress.
    /// </summary>
    public virtual void Hide(bool status)
    {
        if (status) this.transform.localPosition = CONTROLLER.HIDEPOS;
        else
        {
            GameModel.instance.UpdateAction(8);
            CONTROLLER.gameCompleted = true;
            UpdateGameOver();
            // The position is set after processing, so the screen appears with its labels already
            // filled.
            this.transform.localPosition = CONTROLLER.SHOWPOS;
        }
    }

    /// <summary>
    /// Updates lifetime counters and achievements. A win raises MatchesWon and the win streak and
    /// checks for a chase with no wickets lost, a win by 50 or more runs batting first, and a chase
    /// with at least half the balls unused. A loss raises MatchesLost and the losing streak, and a
    /// tie changes neither streak. In the free version each achievement id becomes -1, which skips
    /// the push.
    /// </summary>
    void UpdateGameOverResult(string resultStr)
    {
        int achvId;
        UserProfileList.MatchesPlayed++;

        if (CONTROLLER.gameWonBy == 0 && !MatchTie)
        {
            UserProfileList.MatchesWon++;
            AchievementList.NoOfLoseInRow = 0;

            //won by 10 wickets
            int myTeamWicket = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets;
            if (CONTROLLER.meFirstBatting == 0 && myTeamWicket == 0)
            {
                achvId = CONTROLLER.isFreeVersion ? -1 : 15;
                if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
            }

            //won by 50 runs
            int myTeamScore = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores;
            int oppTeamScore = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores;
            if (CONTROLLER.meFirstBatting == 1 && (myTeamScore - oppTeamScore) >= 50)
            {
                achvId = CONTROLLER.isFreeVersion ? -1 : 0;
                if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
            }

            //won with half of the balls left
            int myBallBowled = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls;
            // Example: 20 overs give 120 balls, and a chase finished in 58 balls leaves 62, at
            // least 60, so the achievement is pushed. For an odd ball total the integer division
            // rounds the half down.
            int totballs = CONTROLLER.totalOvers * 6;
            int balleleft = totballs - myBallBowled;
            if (CONTROLLER.meFirstBatting == 0 && balleleft >= totballs / 2)
            {
                achvId = CONTROLLER.isFreeVersion ? -1 : 6;
                if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
            }

            AchievementList.NoOfWinInRow++;
            // The streak resets to 0 when the achievement is pushed, so it can be earned again
            // after every 10 straight wins.
            if (AchievementList.NoOfWinInRow >= 10)
            {
                AchievementList.NoOfWinInRow = 0;
                achvId = CONTROLLER.isFreeVersion ? -1 : 16;
                if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
            }

            //To win first match
            achvId = CONTROLLER.isFreeVersion ? -1 : 9;
            // Pushed on every win, not only the first.
            if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
        }
        else if (!MatchTie)
        {
            UserProfileList.MatchesLost++;
            AchievementList.NoOfWinInRow = 0;
            AchievementList.NoOfLoseInRow++;

            // The losing streak resets on the push, so it fires after every 3 straight losses.
            if (AchievementList.NoOfLoseInRow >= 3)
            {
                AchievementList.NoOfLoseInRow = 0;
                achvId = CONTROLLER.isFreeVersion ? -1 : 25;
                if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
            }

            //To lose first match
            achvId = CONTROLLER.isFreeVersion ? -1 : 17;
            if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
        }

        // The upload runs only in the facebook store build and only when PHPIntegrator exists.
        // faceBookGameMode 2 skips the upload but not SetCapsEarned. The tournament strings sent
        // are the ones written earlier in this same pass.
        if (PHPIntegrator.instance != null)
        {
            if (CONTROLLER.STORE == "facebook")
            {
                MatchEarnings.instance.SetCapsEarned();

                if (CONTROLLER.faceBookGameMode != 2)
                    StartCoroutine(PHPIntegrator.instance.SendGameOverData(resultStr, TournamentStageStr, WPLPointsTable));
            }
        }

        // Sixes are saved in every mode, while achievements and profile are skipped when
        // PlayModeSelected is 2.
        SavePlayerPrefs.SetTournamentSixes();
        if (CONTROLLER.PlayModeSelected != 2)
        {
            AchievementList.SplitAchievements();
            SavePlayerPrefs.SetAchievementList();
            SavePlayerPrefs.SetProfileList();
        }
    }

    /// <summary>
    /// Advances WPL/FCL progress. It finds which of the two playing teams (WPLTeamIndexA/B) won and
    /// by what, then records a league result in stage 0 or a playoff result in stage 1. A winner
    /// that batted first wins by runs, a chasing winner by 10 minus wickets lost. WinningTeam code
    /// 0 is team A, 1 is team B and 2 is a tie. If the user's team is neither A nor B, nothing is
    /// recorded.
    /// </summary>
    void WPLTournamentUpdates()
    {
        int TeamAScore = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].currentMatchScores;
        int TeamBScore = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].currentMatchScores;
        int TeamAWicket = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].currentMatchWickets;
        int TeamBWicket = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].currentMatchWickets;

        // meFirstBatting, together with which side is the user's, tells which of A and B batted
        // first. A batted first when the user is A and batted first, or when the user is B and
        // batted second.
        if (CONTROLLER.meFirstBatting == 1)
        {
            if (CONTROLLER.myTeamIndex == CONTROLLER.WPLTeamIndexA)
            {
                if (TeamAScore > TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(0, " won by " + (TeamAScore - TeamBScore) + " runs");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(0, " won by " + (TeamAScore - TeamBScore) + " runs");
                }
                else if (TeamAScore < TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(1, " won by " + (10 - TeamBWicket) + " wickets");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(1, " won by " + (10 - TeamBWicket) + " wickets");
                }
                else
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(2, string.Empty);
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(2, string.Empty);
                }
            }
            else if (CONTROLLER.myTeamIndex == CONTROLLER.WPLTeamIndexB)
            {
                if (TeamAScore > TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(0, " won by " + (10 - TeamAWicket) + " wickets");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(0, " won by " + (10 - TeamAWicket) + " wickets");
                }
                else if (TeamAScore < TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(1, " won by " + (TeamBScore - TeamAScore) + " runs");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(1, " won by " + (TeamBScore - TeamAScore) + " runs");
                }
                else
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(2, string.Empty);
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(2, string.Empty);
                }
            }
        }
        else if (CONTROLLER.meFirstBatting == 0)
        {
            if (CONTROLLER.myTeamIndex == CONTROLLER.WPLTeamIndexA)
            {
                if (TeamAScore > TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(0, " won by " + (10 - TeamAWicket) + " wickets");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(0, " won by " + (10 - TeamAWicket) + " wickets");
                }
                else if (TeamAScore < TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(1, " won by " + (TeamBScore - TeamAScore) + " runs");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(1, " won by " + (TeamBScore - TeamAScore) + " runs");
                }
                else
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(2, string.Empty);
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(2, string.Empty);
                }
            }
            else if (CONTROLLER.myTeamIndex == CONTROLLER.WPLTeamIndexB)
            {
                if (TeamAScore > TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(0, " won by " + (TeamAScore - TeamBScore) + " runs");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(0, " won by " + (TeamAScore - TeamBScore) + " runs");
                }
                else if (TeamAScore < TeamBScore)
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(1, " won by " + (10 - TeamBWicket) + " wickets");
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(1, " won by " + (10 - TeamBWicket) + " wickets");
                }
                else
                {
                    if (CONTROLLER.TournamentStage == 0)
                        SaveToPlayerPrefs(2, string.Empty);
                    else if (CONTROLLER.TournamentStage == 1)
                        SavePlayOffDetails(2, string.Empty);
                }
            }
        }

        // Stage 0 also updates the points table and stage 1 only changes the menu. Stage 2 is the
        // final, whose result is not recorded but which ends the tournament.
        if (CONTROLLER.TournamentStage == 0)
        {
            SavePointsTable();
            CONTROLLER.CurrentMenu = "WPLLeaguePage";
        }
        else if (CONTROLLER.TournamentStage == 1)
            CONTROLLER.CurrentMenu = "WPLPlayOff";
        else if (CONTROLLER.TournamentStage == 2)
        {
            if (CONTROLLER.gameWonBy == 0)
            {
                // A final win credits the same 1000 points and 10 caps as a WCC title.
                Scoreboard.instance.UpdatePointsCaps(1000, 0);
                CurrencyPoints.RoundEntryPoints = 1000;
                UserStarCaps.NextRoundEntryCaps = 10;
                GameModel.instance.PlayCommentarySound("Conclusion/TournamentWinner");
                MatchResultTxt.Text = string.Empty;
                CONTROLLER.TournamentWonCount++;
                if (CONTROLLER.gameMode == "WPL")
                    MatchResultTxt.Text = "CONGRATULATIONS! YOU ARE THE CHAMPIONS OF WPL";
                else if (CONTROLLER.gameMode == "FCL")
                    MatchResultTxt.Text = "CONGRATULATIONS! YOU ARE THE CHAMPIONS OF Fantasy Cricket League";
                PointsEarnedForEnteringIntoNextRound(3);
            }
            else
            {
                MatchResultTxt.Text = "TOUGH LUCK! YOU ARE OUT OF THE TOURNAMENT." + "\n" + "BETTER LUCK NEXT TIME.";
                GameModel.instance.PlayCommentarySound("Conclusion/TournamentRunner");
            }

            TournamentStageStr = string.Empty;
            WPLPointsTable = string.Empty;
            CONTROLLER.TournamentSixes = 0;

            // Keys are separate per mode, so ending a WPL run leaves a saved FCL run untouched,
            // and the other way round.
            if (CONTROLLER.gameMode == "WPL")
            {
                PlayerPrefs.DeleteKey("WPLTournamentStageList");
                PlayerPrefs.DeleteKey("WPLPointsTable");
                PlayerPrefs.DeleteKey("TournamentSixes");
            }
            else if (CONTROLLER.gameMode == "FCL")
            {
                PlayerPrefs.DeleteKey("FCLTournamentStageList");
                PlayerPrefs.DeleteKey("FCLPointsTable");
                PlayerPrefs.DeleteKey("FCLTournamentSixes");
            }
            
            CONTROLLER.TournamentStart = false;
            CONTROLLER.PlayModeSelected = 0;
            CONTROLLER.TournamentStage = 0;
            CONTROLLER.previousWinCount = 0;
            CONTROLLER.GroupMatchID = 0;
            CONTROLLER.storedLeagueResult = string.Empty;
            CONTROLLER.TournamentSixes = 0;
            
            // Outside the facebook store, the WPL points are reloaded through LoadPlayerPrefs
            // after the keys are deleted.
            if(CONTROLLER.STORE != "facebook") 
                LoadPlayerPrefs.instance.GetWPLPoints();
            // TournamentCompleted repeats most of these resets and sets ContinueText to HOME; the
            // menu is set to MainMenu again after it.
            TournamentCompleted();
            CONTROLLER.CurrentMenu = "MainMenu";
        }
    }

    /// <summary>
    /// Appends one league line, such as 'A won by 12 runs Vs B' or for a tie 'B Vs A (Match Tie)',
    /// to storedLeagueResult with an '&amp;' terminator. It then advances GroupMatchID and saves
    /// 'stage|GroupMatchID|results'. The winner's name always comes first.
    /// </summary>
    void SaveToPlayerPrefs(int WinningTeam, string resultStr)
    {
        string TournamentResult = string.Empty;
        string resString = string.Empty;

        if (WinningTeam == 0)
        {
            resString += CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
            resString += resultStr;
            resString += " Vs " + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
        }
        else if (WinningTeam == 1)
        {
            resString += CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
            resString += resultStr;
            resString += " Vs " + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
        }
        else if (WinningTeam == 2)
        {
            resString += CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
            resString += " Vs " + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
            resString += " (Match Tie)";
        }

        CONTROLLER.storedLeagueResult += resString + "&";
        CONTROLLER.GroupMatchID++;
        TournamentResult += CONTROLLER.TournamentStage + "|";
        TournamentResult += (CONTROLLER.GroupMatchID + "|");
        TournamentResult += CONTROLLER.storedLeagueResult;
        TournamentStageStr = TournamentResult;
        SavePlayerPrefs.SetTournamentStage(TournamentResult);
    }

    /// <summary>
    /// Updates both teams' rows in CONTROLLER.WPLPointsTable, each split on '&amp;'. Field 0 gets
    /// +1 for every match, field 1 +1 for a win, field 2 +1 for a loss and field 3 +1 for a tie.
    /// Field 4 gets +4 for a win and +2 for a tie, and field 5 holds the running mean of the
    /// per-match run rate. Rows are picked by WPLPlayingTeamA/B, while scores come from TeamList
    /// through WPLTeamIndexA/B.
    /// </summary>
    void SavePointsTable()
    {
        float TeamAScore = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].currentMatchScores;
        float TeamBScore = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].currentMatchScores;
        float TeamABall = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].currentMatchBalls;
        float TeamBBall = CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].currentMatchBalls;

        // A side bowled out is charged its full quota of balls. Example: 150 all out after 104
        // balls in a 20-over match gives 150/120 × 6 = 7.5 instead of about 8.65.
        if (CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].currentMatchWickets >= 10) TeamABall = CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] * 6;
        if (CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].currentMatchWickets >= 10) TeamBBall = CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] * 6;

        int temp;
        float fTemp = 0f;
        float runrate = 0;
        string TeamStr = null;
        Array TeamPoints = null;
        if (TeamAScore > TeamBScore)
        {
            TeamStr = CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamA];
            TeamPoints = TeamStr.Split('&');
            // Field 0 is incremented before the mean is updated, so the mean divides by the new
            // match count.
            temp = int.Parse(TeamPoints[0].ToString()) + 1;
            TeamPoints[0] = string.Empty + temp;
            temp = int.Parse(TeamPoints[1].ToString()) + 1;
            TeamPoints[1] = string.Empty + temp;
            temp = int.Parse(TeamPoints[4].ToString()) + 4;
            TeamPoints[4] = string.Empty + temp;

            // Zero balls would mean dividing by zero, so the raw score is used as the rate in that
            // case.
            if (TeamABall > 0) runrate = (TeamAScore / TeamABall) * 6;
            else runrate = TeamAScore;
            // The stored field is the mean over the earlier matches: times their number, plus the
            // new rate, divided by matches played. Example: stored 6.0 after 1 match plus 8.0
            // gives 14/2 = 7.0.
            fTemp = (float)(float.Parse(TeamPoints[5].ToString()) * (int.Parse(TeamPoints[0].ToString()) - 1) + runrate);
            fTemp /= int.Parse(TeamPoints[0].ToString());
            TeamPoints[5] = string.Empty + fTemp;
            TeamStr = TeamPoints.Join("&");
            CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamA] = TeamStr;

            TeamStr = CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamB];
            TeamPoints = TeamStr.Split('&');
            temp = int.Parse(TeamPoints[0].ToString()) + 1;
            TeamPoints[0] = string.Empty + temp;
            temp = int.Parse(TeamPoints[2].ToString()) + 1;
            TeamPoints[2] = string.Empty + temp;

            if (TeamBBall > 0) runrate = (TeamBScore / TeamBBall) * 6;
            else runrate = TeamBScore;
            fTemp = (float)(float.Parse(TeamPoints[5].ToString()) * (int.Parse(TeamPoints[0].ToString()) - 1) + runrate);
            fTemp /= int.Parse(TeamPoints[0].ToString());
            TeamPoints[5] = string.Empty + fTemp;
            TeamStr = TeamPoints.Join("&");
            CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamB] = TeamStr;
        }
        else if (TeamBScore > TeamAScore)
        {
            TeamStr = CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamA];
            TeamPoints = TeamStr.Split('&');
            temp = int.Parse(TeamPoints[0].ToString()) + 1;
            TeamPoints[0] = string.Empty + temp;
            temp = int.Parse(TeamPoints[2].ToString()) + 1;
            TeamPoints[2] = string.Empty + temp;

            if (TeamABall > 0) runrate = (TeamAScore / TeamABall) * 6;
            else runrate = TeamAScore;
            fTemp = (float)(float.Parse(TeamPoints[5].ToString()) * (int.Parse(TeamPoints[0].ToString()) - 1) + runrate);
            fTemp /= int.Parse(TeamPoints[0].ToString());
            TeamPoints[5] = string.Empty + fTemp;
            TeamStr = TeamPoints.Join("&");
            CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamA] = TeamStr;

            TeamStr = CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamB];
            TeamPoints = TeamStr.Split('&');
            temp = int.Parse(TeamPoints[0].ToString()) + 1;
            TeamPoints[0] = string.Empty + temp;
            temp = int.Parse(TeamPoints[1].ToString()) + 1;
            TeamPoints[1] = string.Empty + temp;
            temp = int.Parse(TeamPoints[4].ToString()) + 4;
            TeamPoints[4] = string.Empty + temp;

            if (TeamBBall > 0) runrate = (TeamBScore / TeamBBall) * 6;
            else runrate = TeamBScore;
            fTemp = (float)(float.Parse(TeamPoints[5].ToString()) * (int.Parse(TeamPoints[0].ToString()) - 1) + runrate);
            fTemp /= int.Parse(TeamPoints[0].ToString());
            TeamPoints[5] = string.Empty + fTemp;
            TeamStr = TeamPoints.Join("&");
            CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamB] = TeamStr;
        }
        else if (TeamAScore == TeamBScore)
        {
            TeamStr = CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamA];
            TeamPoints = TeamStr.Split('&');
            temp = int.Parse(TeamPoints[0].ToString()) + 1;
            TeamPoints[0] = string.Empty + temp;
            temp = int.Parse(TeamPoints[3].ToString()) + 1;
            TeamPoints[3] = string.Empty + temp;
            temp = int.Parse(TeamPoints[4].ToString()) + 2;
            TeamPoints[4] = string.Empty + temp;

            if (TeamABall > 0) runrate = (TeamAScore / TeamABall) * 6;
            else runrate = TeamAScore;
            fTemp = (float)(float.Parse(TeamPoints[5].ToString()) * (int.Parse(TeamPoints[0].ToString()) - 1) + runrate);
            fTemp /= int.Parse(TeamPoints[0].ToString());
            TeamPoints[5] = string.Empty + fTemp;
            TeamStr = TeamPoints.Join("&");
            CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamA] = TeamStr;

            TeamStr = CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamB];
            TeamPoints = TeamStr.Split('&');
            temp = int.Parse(TeamPoints[0].ToString()) + 1;
            TeamPoints[0] = string.Empty + temp;
            temp = int.Parse(TeamPoints[3].ToString()) + 1;
            TeamPoints[3] = string.Empty + temp;
            temp = int.Parse(TeamPoints[4].ToString()) + 2;
            TeamPoints[4] = string.Empty + temp;

            if (TeamBBall > 0) runrate = (TeamBScore / TeamBBall) * 6;
            else runrate = TeamBScore;
            fTemp = (float)(float.Parse(TeamPoints[5].ToString()) * (int.Parse(TeamPoints[0].ToString()) - 1) + runrate);
            fTemp /= int.Parse(TeamPoints[0].ToString());
            TeamPoints[5] = string.Empty + fTemp;
            TeamStr = TeamPoints.Join("&");
            CONTROLLER.WPLPointsTable[CONTROLLER.WPLPlayingTeamB] = TeamStr;
        }
        // Rows are joined back with a trailing '|' after each, using only the first
        // PlayingWPLTeams rows, and saved. WPLPointsTable keeps the same string for the upload.
        string PointsTable = string.Empty;
        for (int i = 0; i < CONTROLLER.PlayingWPLTeams; i++)
            PointsTable += CONTROLLER.WPLPointsTable[i] + "|";
        WPLPointsTable = PointsTable;
        SavePlayerPrefs.SetWPLPoints(PointsTable);
    }

    /// <summary>
    /// Updates the playoff bracket in CONTROLLER.PlayOffMode, a list of matches separated by '|'
    /// with fields separated by '&amp;'. The current match (PlayOffMatchID) gets its winner's team
    /// index in field 2 and the result text in field 3. Match 2 then gets a team index in field 0
    /// or 1 from match 0 or 1. The saved string is 'stage|match0|match1|match2', so PlayOffMode
    /// must hold at least three matches.
    /// </summary>
    void SavePlayOffDetails(int WinningTeam, string resultStr)
    {
        Array list = CONTROLLER.PlayOffMode.Split('|');
        string temp = string.Empty;

        for (int i = 0; i < list.length; i++)
        {
            // Each match is split on '&', and only the current match and match 2 are joined back
            // and written into the list.
            string str = list[i] as string;
            Array teams = str.Split('&');
            if (i == CONTROLLER.PlayOffMatchID)
            {
                if (WinningTeam == 0)
                {
                    teams[2] = string.Empty + CONTROLLER.WPLTeamIndexA;
                    temp += CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
                    temp += resultStr;
                    temp += " Vs " + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
                    teams[3] = temp;
                }
                else if (WinningTeam == 1)
                {
                    teams[2] = string.Empty + CONTROLLER.WPLTeamIndexB;
                    temp += CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
                    temp += resultStr;
                    temp += " Vs " + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
                    teams[3] = temp;
                }
                else if (WinningTeam == 2)
                {
                    // A tie counts as a loss for the user, so the other side is stored as the
                    // winner.
                    if (CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex)
                        teams[2] = string.Empty + CONTROLLER.WPLTeamIndexB;
                    else teams[2] = string.Empty + CONTROLLER.WPLTeamIndexA;
                    temp += CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexB].teamName;
                    temp += " Vs " + CONTROLLER.TeamList[CONTROLLER.WPLTeamIndexA].teamName;
                    temp += " (Match Tie)";
                    teams[3] = temp;
                }
                string data = teams.Join("&");
                list[i] = data;
            }
            else if (i == 2)
            {
                // After match 0, the team that did not win is put in slot 0 of match 2. After
                // match 1, the winner goes to slot 1. A tie counts as won by the team that is not
                // the user, as recorded above.
                if (CONTROLLER.PlayOffMatchID == 0)
                {
                    if (WinningTeam == 0)
                        teams[0] = string.Empty + CONTROLLER.WPLTeamIndexB;
                    else if (WinningTeam == 1)
                        teams[0] = string.Empty + CONTROLLER.WPLTeamIndexA;
                    else if (WinningTeam == 2)
                        teams[0] = string.Empty + (CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex ? CONTROLLER.WPLTeamIndexA : CONTROLLER.WPLTeamIndexB);
                }
                else if (CONTROLLER.PlayOffMatchID == 1)
                    if (WinningTeam == 0)
                        teams[1] = string.Empty + CONTROLLER.WPLTeamIndexA;
                    else if (WinningTeam == 1)
                        teams[1] = string.Empty + CONTROLLER.WPLTeamIndexB;
                    else if (WinningTeam == 2)
                        teams[1] = string.Empty + (CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex ? CONTROLLER.WPLTeamIndexB : CONTROLLER.WPLTeamIndexA);
                string data = teams.Join("&");
                list[i] = data;
            }
        }

        // Starting from null is harmless, because C# treats a null string as empty when
        // concatenating.
        string TournamentResult = null;
        TournamentResult += CONTROLLER.TournamentStage + "|";
        TournamentResult += list[0] + "|";
        TournamentResult += list[1] + "|";
        TournamentResult += list[2];
        TournamentStageStr = TournamentResult;
        SavePlayerPrefs.SetTournamentStage(TournamentResult);
    }
}
