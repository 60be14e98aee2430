/*
 * Drives a challenge setup screen where the player uses paired arrow buttons to step through own
 * team, opponent team, overs, batting or bowling first, and difficulty. Every choice lives in
 * static CONTROLLER indices. An arrow press shifts one index, then SetNewChallenge redraws the
 * labels, derives the WPL/FCL playing-team fields, meFirstBatting and difficultyMode, and ends in
 * DisableBtns, which turns off arrows at the ends of each range. ShowMe starts the opponent
 * picture download, resets the indices, restores saved choices and moves the screen into view.
 * Continue applies the free-version overs limit, then saves the choices and loads the Ground scene
 * behind a preload prefab.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class NewChallengeScreen : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance of this screen.
    /// </summary>
    [NonSerialized]
    public static NewChallengeScreen instance;

    public SpriteText YourTeamText;

    public SpriteText OpponentTeamText;

    public SpriteText OversText;

    public SpriteText ChallengeModeText;

    public SpriteText DifficultyText;

    public SpriteText GameMode;

    public SpriteText ChosenOpponent;

    public UIButton YourTeamLeftArrow;

    public UIButton OpponentTeamLeftArrow;

    public UIButton OversLeftArrow;

    public UIButton ChallengeModeLeftArrow;

    public UIButton DifficultyLeftArrow;

    public UIButton YourTeamRightArrow;

    public UIButton OpponentTeamRightArrow;

    public UIButton OversRightArrow;

    public UIButton ChallengeModeRightArrow;

    public UIButton DifficultyRightArrow;

    public UIButton BackBtn;

    public UIButton ContinueBtn;

    public UnityEngine.GameObject ChosenOpponentpic;

    /// <summary>
    /// True only while the screen is in view: ShowMe sets it and HideMe clears it.
    /// </summary>
    public bool BackKeyEnable;

    /// <summary>
    /// Receives the downloaded opponent picture; LoadfacebookImages destroys and replaces it on
    /// each visit.
    /// </summary>
    private UnityEngine.Texture2D RandomOppFbpic2D;

    protected virtual void Awake()
    {
        // Registers the instance and starts off-screen; ShowMe later moves it into view.
        NewChallengeScreen.instance = this;
        this.HideMe();
        return;
    }

    /// <summary>
    /// Wires back and continue, and tags each arrow's Data with the setting it steps: 0 own team, 1
    /// opponent team, 2 overs, 3 batting or bowling, 4 difficulty. The left and right arrows of one
    /// row share a tag, so LeftMenuSelected and RightMenuSelected tell the rows apart only by Data.
    /// </summary>
    public virtual void addEventListener()
    {
        ((AutoSpriteControlBase)this.BackBtn).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.BackPage(part1);
        }));
        ((AutoSpriteControlBase)this.ContinueBtn).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.StartGame();
        }));
        ((AutoSpriteControlBase)this.YourTeamLeftArrow).Data=0;
        ((AutoSpriteControlBase)this.YourTeamLeftArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.LeftMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.OpponentTeamLeftArrow).Data=(1);
        ((AutoSpriteControlBase)this.OpponentTeamLeftArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.LeftMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.OversLeftArrow).Data=(2);
        ((AutoSpriteControlBase)this.OversLeftArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.LeftMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.ChallengeModeLeftArrow).Data=(3);
        ((AutoSpriteControlBase)this.ChallengeModeLeftArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.LeftMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.DifficultyLeftArrow).Data=(4);
        ((AutoSpriteControlBase)this.DifficultyLeftArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.LeftMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.YourTeamRightArrow).Data=0;
        ((AutoSpriteControlBase)this.YourTeamRightArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.RightMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.OpponentTeamRightArrow).Data=(1);
        ((AutoSpriteControlBase)this.OpponentTeamRightArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.RightMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.OversRightArrow).Data=(2);
        ((AutoSpriteControlBase)this.OversRightArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.RightMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.ChallengeModeRightArrow).Data=(3);
        ((AutoSpriteControlBase)this.ChallengeModeRightArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.RightMenuSelected(part1);
        }));
        ((AutoSpriteControlBase)this.DifficultyRightArrow).Data=(4);
        ((AutoSpriteControlBase)this.DifficultyRightArrow).SetValueChangedDelegate(new EZValueChangedDelegate(delegate(IUIObject part1)
        {
            this.RightMenuSelected(part1);
        }));
        return;
    }

    public virtual void ShowMe()
    {
        // gameMode is the mode string chosen earlier, so WPL shows as WPL CHALLENGE.
        this.GameMode.Text = CONTROLLER.gameMode + " CHALLENGE";
        // Runs as a coroutine, so the rest of ShowMe goes on while a download is pending.
        this.StartCoroutine_Auto(this.LoadfacebookImages());
        // Rebuilds every index from defaults and saved values, and redraws all rows and arrow
        // states before the screen is moved into view.
        this.ResetData();
        this.ChosenOpponentDetails();
        this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        this.BackKeyEnable = true;
        return;
    }

    public virtual void ChosenOpponentDetails()
    {
        this.ChosenOpponent.Text = CONTROLLER.RandomOppUsername;
        return;
    }

    /// <summary>
    /// Hides this screen and returns to the challenge screen, resetting its layout before applying
    /// SetSizeandPosition(3).
    /// </summary>
    public virtual void BackPage(IUIObject Control)
    {
        this.HideMe();
        ChallengeScreenScript.instance.ShowMe();
        ChallengeScreenScript.instance.ResetSizeandPosition();
        ChallengeScreenScript.instance.SetSizeandPosition(3);
        return;
    }

    /// <summary>
    /// Steps the tagged setting down by one. The team indices are kept apart by skipping: with the
    /// opponent at 2 and own team at 3, a press moves own team to 2, finds the clash and moves on
    /// to 1. No lower bound is checked here; this relies on DisableBtns turning the arrow off at
    /// the bottom of each range.
    /// </summary>
    public virtual void LeftMenuSelected(IUIObject Control)
    {
        UIButton button;
        // Controls that are not buttons are ignored, and nothing is redrawn for them.
        button = (UIButton)(Control as UIButton);
        if (button != null)
        {
            if (RuntimeServices.EqualityOperator(button.Data, 0))
            {
                CONTROLLER.myTeamIndex = (CONTROLLER.myTeamIndex - 1);
                if ((CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex))
                {
                    CONTROLLER.myTeamIndex = (CONTROLLER.myTeamIndex - 1);
                }
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 1))
            {
                CONTROLLER.opponentTeamIndex = (CONTROLLER.opponentTeamIndex - 1);
                if ((CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex))
                {
                    CONTROLLER.opponentTeamIndex = (CONTROLLER.opponentTeamIndex - 1);
                }
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 2))
            {
                CONTROLLER.oversSelectedIndex = (CONTROLLER.oversSelectedIndex - 1);
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 3))
            {
                CONTROLLER.challengeModeIndex = (CONTROLLER.challengeModeIndex - 1);
            }
            else
            {
                if (RuntimeServices.EqualityOperator(button.Data, 4))
                {
                    CONTROLLER.difficultyIndex = (CONTROLLER.difficultyIndex - 1);
                }
            }
            // Redraws after any change, which also reapplies the arrow limits.
            this.SetNewChallenge();
        }
        return;
    }

    /// <summary>
    /// Mirror of LeftMenuSelected, stepping up: with own team at 4 and the opponent at 5, a press
    /// moves own team to 5, finds the clash and ends at 6. Upper bounds come from DisableBtns,
    /// based on TeamList.Length.
    /// </summary>
    public virtual void RightMenuSelected(IUIObject Control)
    {
        UIButton button;
        button = (UIButton)(Control as UIButton);
        if (button != null)
        {
            if (RuntimeServices.EqualityOperator(button.Data, 0))
            {
                CONTROLLER.myTeamIndex = (CONTROLLER.myTeamIndex + 1);
                if ((CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex))
                {
                    CONTROLLER.myTeamIndex = (CONTROLLER.myTeamIndex + 1);
                }
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 1))
            {
                CONTROLLER.opponentTeamIndex = (CONTROLLER.opponentTeamIndex + 1);
                if ((CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex))
                {
                    CONTROLLER.opponentTeamIndex = (CONTROLLER.opponentTeamIndex + 1);
                }
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 2))
            {
                CONTROLLER.oversSelectedIndex = (CONTROLLER.oversSelectedIndex + 1);
            }
            else if (RuntimeServices.EqualityOperator(button.Data, 3))
            {
                CONTROLLER.challengeModeIndex = (CONTROLLER.challengeModeIndex + 1);
            }
            else
            {
                if (RuntimeServices.EqualityOperator(button.Data, 4))
                {
                    CONTROLLER.difficultyIndex = (CONTROLLER.difficultyIndex + 1);
                }
            }
            this.SetNewChallenge();
        }
        return;
    }

    /// <summary>
    /// Turns the current indices into labels and derived CONTROLLER settings. Team labels update
    /// only for indices inside TeamList, so an out-of-range index leaves the previous name showing.
    /// </summary>
    public virtual void SetNewChallenge()
    {
        if (CONTROLLER.myTeamIndex >= 0 && CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length)
        {
            this.YourTeamText.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
        }
        if ((CONTROLLER.opponentTeamIndex >= 0 && CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length))
        {
            this.OpponentTeamText.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
        }
        // In WPL and FCL the team names are squeezed to half width.
        if (CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
        {
            this.YourTeamText.gameObject.transform.localScale = new UnityEngine.Vector3(0.5f, 1f, 1f);
            this.OpponentTeamText.gameObject.transform.localScale = new UnityEngine.Vector3(0.5f, 1f, 1f);
        }
        else
        {
            this.YourTeamText.gameObject.transform.localScale = UnityEngine.Vector3.one;
            this.OpponentTeamText.gameObject.transform.localScale = UnityEngine.Vector3.one;
        }
        // In WPL and FCL each team-list index is folded into a playing-team number by removing 20
        // or 10: index 23 gives 3, index 14 gives 4, and index 7 stays 7. Values of 30 and above
        // lose only 20, so 35 gives 15.
        if ((CONTROLLER.gameMode == "WPL") || (CONTROLLER.gameMode == "FCL"))
        {
            CONTROLLER.WPLTeamIndexA = CONTROLLER.myTeamIndex;
            CONTROLLER.WPLTeamIndexB = CONTROLLER.opponentTeamIndex;
            if ((CONTROLLER.WPLTeamIndexA >= 20))
            {
                CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 20;
            }
            else if ((CONTROLLER.WPLTeamIndexA >= 10))
            {
                CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 10;
            }
            else
            {
                CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA;
            }
            if ((CONTROLLER.WPLTeamIndexB >= 0x14))
            {
                CONTROLLER.WPLPlayingTeamB = (CONTROLLER.WPLTeamIndexB - 0x14);
            }
            else if ((CONTROLLER.WPLTeamIndexB >= 10))
            {
                CONTROLLER.WPLPlayingTeamB = (CONTROLLER.WPLTeamIndexB - 10);
            }
            else
            {
                CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB;
            }
            // When both sides fold to the same number, B moves by one, down from 9 or above and up
            // otherwise: A at 3 with B at 13 makes B 4, and both at 9 makes B 8.
            if ((CONTROLLER.WPLPlayingTeamA == CONTROLLER.WPLPlayingTeamB))
            {
                if ((CONTROLLER.WPLPlayingTeamB >= 9))
                {
                    CONTROLLER.WPLPlayingTeamB = (CONTROLLER.WPLPlayingTeamB - 1);
                }
                else
                {
                    CONTROLLER.WPLPlayingTeamB = (CONTROLLER.WPLPlayingTeamB + 1);
                }
            }
            // The mode index is read here, as the mode block below turns it into meFirstBatting:
            // 0 means the player bats first.
            if ((CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex))
            {
                if ((CONTROLLER.challengeModeIndex == 0))
                {
                    CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
                    CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
                }
                else
                {
                    CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
                    CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
                }
            }
            else if ((CONTROLLER.WPLTeamIndexB == CONTROLLER.myTeamIndex))
            {
                if ((CONTROLLER.challengeModeIndex == 0))
                {
                    CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
                    CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
                }
                else
                {
                    CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
                    CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
                }
            }
        }
        // Overs indices 0 to 5 map to 1, 2, 5, 10, 20 and 30 overs; any other index, negative ones
        // included, shows 30.
        if ((CONTROLLER.oversSelectedIndex == 0))
        {
            this.OversText.Text = "1";
        }
        else if ((CONTROLLER.oversSelectedIndex == 1))
        {
            this.OversText.Text = "2";
        }
        else if ((CONTROLLER.oversSelectedIndex == 2))
        {
            this.OversText.Text = "5";
        }
        else if ((CONTROLLER.oversSelectedIndex == 3))
        {
            this.OversText.Text = "10";
        }
        else if ((CONTROLLER.oversSelectedIndex == 4))
        {
            this.OversText.Text = "20";
        }
        else
        {
            this.OversText.Text = "30";
        }
        // meFirstBatting is 1 for batting and 0 for any other mode index.
        if ((CONTROLLER.challengeModeIndex == 0))
        {
            this.ChallengeModeText.Text = "BATTING";
            CONTROLLER.meFirstBatting = 1;
        }
        else
        {
            this.ChallengeModeText.Text = "BOWLING";
            CONTROLLER.meFirstBatting = 0;
        }
        // Difficulty 0 is easy, 1 is medium, and any other index is hard.
        if ((CONTROLLER.difficultyIndex == 0))
        {
            this.DifficultyText.Text = "EASY";
            CONTROLLER.difficultyMode = "easy";
        }
        else if ((CONTROLLER.difficultyIndex == 1))
        {
            this.DifficultyText.Text = "MEDIUM";
            CONTROLLER.difficultyMode = "medium";
        }
        else
        {
            this.DifficultyText.Text = "HARD";
            CONTROLLER.difficultyMode = "hard";
        }
        // Runs last, so arrow states follow the indices just drawn.
        this.DisableBtns();
        return;
    }

    /// <summary>
    /// Enables each arrow only while one more step stays in range. For the team rows it also looks
    /// one step past a clash: own team at 1 with the opponent at 0 disables the left arrow, since
    /// the skip in LeftMenuSelected would land on -1. With 12 teams, own team at 10 and the
    /// opponent at 11 disables the right arrow the same way.
    /// </summary>
    public virtual void DisableBtns()
    {
        if (CONTROLLER.myTeamIndex < 1 || CONTROLLER.myTeamIndex == 1 && CONTROLLER.opponentTeamIndex == 0)
        {
            this.YourTeamLeftArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.myTeamIndex > 0)
        {
            this.YourTeamLeftArrow.controlIsEnabled = true;
        }
        if (CONTROLLER.opponentTeamIndex < 1 || CONTROLLER.opponentTeamIndex == 1 && CONTROLLER.myTeamIndex == 0)
        {
            this.OpponentTeamLeftArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.opponentTeamIndex > 0)
        {
            this.OpponentTeamLeftArrow.controlIsEnabled = true;
        }
        if (CONTROLLER.oversSelectedIndex <= 0)
        {
            this.OversLeftArrow.controlIsEnabled = false;
        }
        else
        {
            this.OversLeftArrow.controlIsEnabled = true;
        }
        if (CONTROLLER.challengeModeIndex <= 0)
        {
            this.ChallengeModeLeftArrow.controlIsEnabled = false;
        }
        else
        {
            this.ChallengeModeLeftArrow.controlIsEnabled = true;
        }
        if (CONTROLLER.difficultyIndex <= 0)
        {
            this.DifficultyLeftArrow.controlIsEnabled = false;
        }
        else
        {
            this.DifficultyLeftArrow.controlIsEnabled = true;
        }
        if ((CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length - 1) || CONTROLLER.myTeamIndex == CONTROLLER.TeamList.Length - 2 && CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length - 1)
        {
            this.YourTeamRightArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length - 1)
        {
            this.YourTeamRightArrow.controlIsEnabled = true;
        }
        if ((CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length - 1) || CONTROLLER.opponentTeamIndex == CONTROLLER.TeamList.Length - 2 && CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length - 1)
        {
            this.OpponentTeamRightArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length - 1)
        {
            this.OpponentTeamRightArrow.controlIsEnabled = true;
        }
        // These upper limits match the label tables in SetNewChallenge: overs index 5, mode index
        // 1, difficulty index 2.
        if (CONTROLLER.oversSelectedIndex >= 5)
        {
            this.OversRightArrow.controlIsEnabled = false;
        }
        else
        {
            this.OversRightArrow.controlIsEnabled = true;
        }
        if (CONTROLLER.challengeModeIndex >= 1)
        {
            this.ChallengeModeRightArrow.controlIsEnabled = false;
        }
        else
        {
            this.ChallengeModeRightArrow.controlIsEnabled = true;
        }
        if (CONTROLLER.difficultyIndex >= 2)
        {
            this.DifficultyRightArrow.controlIsEnabled = false;
        }
        else
        {
            this.DifficultyRightArrow.controlIsEnabled = true;
        }
        return;
    }

    /// <summary>
    /// Sets the team and overs defaults 0, 1 and 0, then lets saved values override them. The
    /// batting-or-bowling and difficulty indices are not reset here, so without saved values they
    /// keep whatever they held before. The left arrows disabled here are set again by DisableBtns
    /// at the end of SetNewChallenge.
    /// </summary>
    private void ResetData()
    {
        this.YourTeamLeftArrow.controlIsEnabled = false;
        this.OpponentTeamLeftArrow.controlIsEnabled = false;
        this.OversLeftArrow.controlIsEnabled = false;
        this.ChallengeModeLeftArrow.controlIsEnabled = false;
        this.DifficultyLeftArrow.controlIsEnabled = false;
        // TeamList must hold at least two teams, as index 1 is read directly.
        this.YourTeamText.Text = CONTROLLER.TeamList[0].teamName.ToUpper();
        this.OpponentTeamText.Text = CONTROLLER.TeamList[1].teamName.ToUpper();
        CONTROLLER.myTeamIndex = 0;
        CONTROLLER.opponentTeamIndex = 1;
        CONTROLLER.oversSelectedIndex = 0;
        this.GetStoredValues();
        this.SetNewChallenge();
        return;
    }

    /// <summary>
    /// Reads the saved challenge as five integers separated by |: own team, opponent, overs index,
    /// mode index and difficulty index. For example, 3|7|2|0|1 restores teams 3 and 7, five overs,
    /// batting and medium. The string must hold at least five numeric fields, because each is
    /// parsed without a check. Without the key, the current values stay.
    /// </summary>
    private void GetStoredValues()
    {
        string str;
        UnityScript.Lang.Array array;
        if (UnityEngine.PlayerPrefs.HasKey("challengeDetails"))
        {
            str = UnityEngine.PlayerPrefs.GetString("challengeDetails");
            array = (UnityScript.Lang.Array)str.Split(new Char[1] { System.Convert.ToChar("|") });
            CONTROLLER.myTeamIndex = (int.Parse((string)((object)(array[0]))));
            CONTROLLER.opponentTeamIndex = (int.Parse((string)((object)(array[1]))));
            CONTROLLER.oversSelectedIndex = (int.Parse((string)((object)(array[2]))));
            CONTROLLER.challengeModeIndex = (int.Parse((string)((object)(array[3]))));
            CONTROLLER.difficultyIndex = (int.Parse((string)((object)(array[4]))));
            // In WCC, saved team indices above 13 fall back to the defaults 0 for own team and 1
            // for the opponent.
            if ((CONTROLLER.gameMode == "WCC"))
            {
                if ((CONTROLLER.myTeamIndex > 13))
                {
                    CONTROLLER.myTeamIndex = 0;
                }
                if ((CONTROLLER.opponentTeamIndex > 13))
                {
                    CONTROLLER.opponentTeamIndex = 1;
                }
                // A fallback onto the other side's team gives both the defaults.
                if ((CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex))
                {
                    CONTROLLER.myTeamIndex = 0;
                    CONTROLLER.opponentTeamIndex = 1;
                }
            }
        }
        return;
    }

    /// <summary>
    /// Coroutine that shows the chosen opponent's picture. A non-empty URL is downloaded with WWW
    /// and placed on ChosenOpponentpic's material. A failed download or a missing URL shows
    /// CONTROLLER.DefaultFbpic instead.
    /// </summary>
    private IEnumerator LoadfacebookImages()
    {
        // A small 4x4 texture is made first. LoadImageIntoTexture replaces its size and contents
        // with the downloaded image. The texture of an earlier visit is released first.
        if (this.RandomOppFbpic2D != null)
            UnityEngine.Object.Destroy(this.RandomOppFbpic2D);
        this.RandomOppFbpic2D = new UnityEngine.Texture2D(4, 4, UnityEngine.TextureFormat.ARGB32, false);
        if ((CONTROLLER.RandomOppFbpic != null) && ((!CONTROLLER.RandomOppFbpic.Equals(null)) && (!CONTROLLER.RandomOppFbpic.Equals(string.Empty))))
        {
            var www = new UnityEngine.WWW(CONTROLLER.RandomOppFbpic);
            // Resumes once the request has finished.
            yield return www;
            // A null or empty error counts as success.
            if ((www.isDone && (www.error == null || www.error.Equals(System.String.Empty))))
            {
                www.LoadImageIntoTexture(this.RandomOppFbpic2D);
                this.ChosenOpponentpic.gameObject.GetComponent<UnityEngine.Renderer>().material.mainTexture = this.RandomOppFbpic2D;
            }
            else
            {
                this.ChosenOpponentpic.gameObject.GetComponent<UnityEngine.Renderer>().material.mainTexture = CONTROLLER.DefaultFbpic;
            }
        }
        else
        {
            this.ChosenOpponentpic.gameObject.GetComponent<UnityEngine.Renderer>().material.mainTexture = CONTROLLER.DefaultFbpic;
            yield break;
        }
    }

    /// <summary>
    /// Overs indices 0 and 1, meaning one and two overs, always start the game. Longer matches
    /// start only when isFreeVersion is false; otherwise the error popup appears and the screen
    /// stays open.
    /// </summary>
    private void StartGame()
    {
        bool isTrue;
        isTrue = true;
        if (CONTROLLER.oversSelectedIndex <= 1)
        {
            this.LoadGround();
        }
        else if ((CONTROLLER.isFreeVersion == isTrue))
        {
            this.ShowErrorPopup("   We are sorry \n Free version lets you play a maximum of 2 overs challenge");
        }
        else
        {
            this.LoadGround();
        }
        return;
    }

    /// <summary>
    /// Saves the current choices, clears ConfidenceVal and PrefabCallingType, reports the mode,
    /// places the preload prefab, and then loads the Ground scene.
    /// </summary>
    private void LoadGround()
    {
        UnityEngine.GameObject prefab;
        UnityEngine.GameObject preload;
        UnityEngine.Vector3 localPosition;
        SavePlayerPrefs.SetNewChallengeDetails();
        CONTROLLER.ConfidenceVal = 0;
        CONTROLLER.PrefabCallingType = 0;
        ChallengeScreenScript.instance.PostNewChallengeModeOnGoogleAnalytics();
        prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/19_Preload");
        preload = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
        preload.name = "19_Preload";
        // localPosition returns a copy of the struct, so each axis is changed on a local copy and
        // written back; the three writes leave the prefab at 0, 0, 1.
        localPosition = preload.transform.localPosition;
        localPosition.x = 0;
        preload.transform.localPosition = localPosition;
        localPosition = preload.transform.localPosition;
        localPosition.y = 0;
        preload.transform.localPosition = localPosition;
        localPosition = preload.transform.localPosition;
        localPosition.z = 1;
        preload.transform.localPosition = localPosition;
        // When a main menu instance exists, its user-details fetching is stopped before the scene
        // changes.
        if ((MainMenu.instance != null))
        {
            UnityEngine.Debug.Log("stopGettingUserDetails in NewChallengeScreen.js");
            MainMenu.instance.stopGettingUserDetails();
        }
        UnityEngine.Application.LoadLevel("Ground");
        return;
    }

    /// <summary>
    /// Spawns the ErrorPopup prefab at 0, 0, 0.6 and hands it the message. If the prefab has no
    /// ErrorMsg component, the popup appears without the text.
    /// </summary>
    private void ShowErrorPopup(string errorStr)
    {
        UnityEngine.GameObject prefab;
        UnityEngine.GameObject popup;
        UnityEngine.Vector3 localPosition;
        ErrorMsg erm;
        prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/ErrorPopup");
        popup = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
        popup.name = "ErrorPopup";
        localPosition = popup.transform.localPosition;
        localPosition.x = 0;
        popup.transform.localPosition = localPosition;
        localPosition = popup.transform.localPosition;
        localPosition.y = 0;
        popup.transform.localPosition = localPosition;
        localPosition = popup.transform.localPosition;
        localPosition.z = 0.6f;
        popup.transform.localPosition = localPosition;
        erm = (ErrorMsg)popup.GetComponent("ErrorMsg");
        if ((erm != null))
        {
            erm.DisplayError(errorStr);
        }
        return;
    }

    public virtual void HideMe()
    {
        // Moving to HIDEPOS takes the screen out of view while the object stays active, so its
        // state and listeners are kept.
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        this.BackKeyEnable = false;
        return;
    }

    /// <summary>
    /// The hardware back key follows the same path as the back button, with BackBtn passed as the
    /// control.
    /// </summary>
    public virtual void BackKeySelected()
    {
        this.BackPage(this.BackBtn);
        return;
    }
}
