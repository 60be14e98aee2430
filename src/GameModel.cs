using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match in the Ground scene. The engine's part of a delivery (run-up, ball, shot, fielding) is
/// not played here: each delivery's outcome reaches BallResult, which applies it to the state the
/// screens read (the teams and players in CONTROLLER, CurrencyPoints, UserProfileList), then moves
/// the strike, the overs, the bowlers and the innings on until the match ends.
/// </summary>
public class GameModel : MonoBehaviour
{
	public static GameModel instance;
	public static bool isGamePaused;
	// Set while the in-match power-up store is open: no delivery then.
	public bool SkipUpdate;
	public bool isShowingManualField;
	// The power-up chosen for the current over ("astrobat", "fireball", ...), empty for none.
	public string PowerUp = string.Empty;
	// What the match waits on; -1 while a popup holds it. 7 and 8 are the earnings and game-over screens.
	private int action;
	private const int INNINGSINTRO = 0, PREVIEW = 1, BOWLING = 2, ANIMATING = 3, MATCHOVER = 6;
	private bool overEnded;
	// The over, the innings and the match so far, which AutoSave keeps with the match: the over's runs and
	// wickets, fours and sixes; the run of equal outcomes in a row; the innings' sixes, boundaries and wides; the
	// partnership's runs; the time played.
	public static int overRuns, overWickets, overFours, overSixes, streak, inningsSixes, inningsBoundaries, inningsWides, partnership;
	public static string streakResult = string.Empty;
	public static float secondsPlayed;

	protected virtual void Awake()
	{
		instance = this;
	}

	protected virtual void Start()
	{
		isGamePaused = false;
		AnimationScreen.instance.addEventListener();
		if (GameOverScreen.instance != null)
			GameOverScreen.instance.addEventListener();
		// What a match earns at its end starts at nothing, in a new match and in a resumed one.
		CurrencyPoints.WinningPoints = CurrencyPoints.RoundEntryPoints = CurrencyPoints.inMatchPoints = 0;
		UserStarCaps.inMatchCaps = UserStarCaps.RestrictingOpponent = UserStarCaps.AllOutOpponent = 0;
		UserStarCaps.ScoringMoreinBoundaries = UserStarCaps.NextRoundEntryCaps = 0;
		// A match resumed from AutoSave already holds its state; its scoreboard starts from the caps earned before the stop.
		if (!CONTROLLER.GameStartsFromSave)
			NewMatch();
		else
			Scoreboard.instance.UpdatePointsCaps(0, UserStarCaps.AchievementCaps + UserStarCaps.FourAndSixInOver + UserStarCaps.MaxRunsInOver + UserStarCaps.PartnerShipCaps);
		CONTROLLER.GameStartsFromSave = false;
		StartInnings();
	}

	// The match's playing time is game time, which stands still while the game is paused.
	protected virtual void Update()
	{
		secondsPlayed += Time.deltaTime;
	}

	public virtual int GetAction()
	{
		return action;
	}

	public virtual void UpdateAction(int newAction)
	{
		action = newAction;
	}

	void NewMatch()
	{
		CONTROLLER.totalOvers = CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
		// In challenge mode the target comes with the challenge.
		if (CONTROLLER.PlayModeSelected != 2)
			CONTROLLER.TargetToChase = 0;
		foreach (int teamIndex in new int[] { CONTROLLER.myTeamIndex, CONTROLLER.opponentTeamIndex })
		{
			Team team = CONTROLLER.TeamList[teamIndex];
			team.currentMatchScores = team.currentMatchWickets = team.currentMatchBalls = team.currentMatchExtras = 0;
			foreach (Player player in team.PlayerList)
			{
				player.BatsmanList.RunsScored = player.BatsmanList.BallsPlayed = 0;
				player.BatsmanList.Status = string.Empty;
				player.BowlerList.Wicket = player.BowlerList.RunsGiven = player.BowlerList.BallsBowled = player.BowlerList.Maiden = 0;
			}
		}
		CurrencyPoints.RunPoints = CurrencyPoints.FourPoints = CurrencyPoints.SixPoints = CurrencyPoints.WicketPoints = CurrencyPoints.MaidenPoints = 0;
		// The hall of fame and shame entries won during the match, and what they earn; the caps earned in play.
		CONTROLLER.achievements = string.Empty;
		CurrencyPoints.HOFPoints = UserStarCaps.AchievementCaps = 0;
		UserStarCaps.FourAndSixInOver = UserStarCaps.MaxRunsInOver = UserStarCaps.PartnerShipCaps = 0;
		secondsPlayed = 0;
		CONTROLLER.BattingTeamIndex = FirstBattingTeam();
		CONTROLLER.BowlingTeamIndex = CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex ? CONTROLLER.opponentTeamIndex : CONTROLLER.myTeamIndex;
		OpenInnings();
	}

	int FirstBattingTeam()
	{
		return CONTROLLER.meFirstBatting == 1 ? CONTROLLER.myTeamIndex : CONTROLLER.opponentTeamIndex;
	}

	// The openers walk out.
	void OpenInnings()
	{
		Player[] batsmen = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList;
		CONTROLLER.StrikerIndex = 0;
		CONTROLLER.NonStrikerIndex = 1;
		batsmen[0].BatsmanList.Status = batsmen[1].BatsmanList.Status = "not out";
		overRuns = overWickets = overFours = overSixes = streak = inningsSixes = inningsBoundaries = inningsWides = partnership = 0;
		streakResult = string.Empty;
	}

	// Before an innings the player sees the power-ups held for it (batting or bowling).
	void StartInnings()
	{
		action = INNINGSINTRO;
		CONTROLLER.firstTimeInTheGame = 0;
		Scoreboard.instance.Hide(true);
		BowlingControls.instance.Hide(true);
		GameObject page = Instantiate(Resources.Load("Prefabs/19_ShowPowerUpPage")) as GameObject;
		page.name = "ShowPowerUpPage";
		page.transform.localPosition = CONTROLLER.SHOWPOS;
	}

	/// <summary>
	/// The power-up page is closed: the innings is played, over by over.
	/// </summary>
	public virtual void ShowBattingScoreCard()
	{
		CONTROLLER.firstTimeInTheGame = 1;
		Scoreboard.instance.Hide(false);
		StartOver();
	}

	// Each over opens on the preview: the bowler, the field, the power-up and manual field buttons.
	void StartOver()
	{
		int over = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls / 6;
		CONTROLLER.CurrentBowlerIndex = Bowler(over);
		CONTROLLER.BowlerType = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].BowlerList.bowlingRank == "spin" ? 1 : 0;
		// One field setting for each tenth of the innings; the first fifth is the powerplay.
		CONTROLLER.fielderChangeIndex = 1 + over * 10 / CONTROLLER.totalOvers;
		CONTROLLER.PowerPlay = CONTROLLER.fielderChangeIndex <= 2;
		PowerUp = string.Empty;
		SetStrikerHand();
		GroundController.instance.ResetFielders();
		Scoreboard.instance.UpdateScoreboard();
		BowlingControls.instance.Hide(CONTROLLER.BowlingTeamIndex != CONTROLLER.myTeamIndex);
		BowlingControls.instance.ShowBlocker();
		PreviewScreen.instance.ShowMe();
		action = PREVIEW;
	}

	// The bowlers take their overs in turn, in their bowling order.
	int Bowler(int over)
	{
		Player[] players = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList;
		List<int> bowlers = new List<int>();
		for (int order = 1; order <= players.Length; order++)
			for (int i = 0; i < players.Length; i++)
				if (players[i].BowlerList.bowlingOrder == order)
					bowlers.Add(i);
		return bowlers[over % bowlers.Count];
	}

	void SetStrikerHand()
	{
		string hand = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].BatsmanList.BattingHand.ToLower() == "left" ? "left" : "right";
		CONTROLLER.StrikerHand = hand;
		// The field is mirrored for a left-handed striker.
		if (GroundController.instance.currentBatsmanHand != hand)
		{
			GroundController.instance.currentBatsmanHand = hand;
			GroundController.instance.ResetFielders();
		}
	}

	/// <summary>
	/// The preview is closed: the next delivery can be bowled.
	/// </summary>
	public virtual void PreviewClosed()
	{
		ReadyToBowl();
	}

	void ReadyToBowl()
	{
		SetStrikerHand();
		StartCoroutine(GroundController.instance.ShowFielder10(false, true));
		BowlingControls.instance.HideBlocker();
		action = BOWLING;
	}

	/// <summary>
	/// One delivery's outcome, as the engine would report it: runs "0" to "6", "wicket", "wide" or
	/// "noball". False when no delivery is awaited or the outcome is unknown.
	/// </summary>
	public virtual bool BallResult(string result)
	{
		int runs = 0;
		bool wide = result == "wide", noBall = result == "noball", wicket = result == "wicket";
		if (!wide && !noBall && !wicket && !(int.TryParse(result, out runs) && runs >= 0 && runs <= 6))
			return false;
		if (action != BOWLING || isGamePaused || SkipUpdate || isShowingManualField)
			return false;
		// The bowling animation's events, in the order it sends them.
		foreach (string animationEvent in new string[] { "TriggerCameraZoom", "FreezeTheBowlingSpot", "ReleaseTheBall", "HideBowler" })
			GroundController.instance.bowler.SendMessage(animationEvent);
		BowlingControls.instance.ShowBlocker();

		Team batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		Player striker = batting.PlayerList[CONTROLLER.StrikerIndex];
		Player bowler = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex];
		bool myBatting = CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex;
		int conceded = runs, runsBefore = striker.BatsmanList.RunsScored, overRunsBefore = overRuns;
		overEnded = false;
		if (wide || noBall)
		{
			conceded = 1;
			// Extras are the bowling side's.
			CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].currentMatchExtras++;
		}
		else
		{
			batting.currentMatchBalls++;
			bowler.BowlerList.BallsBowled++;
			overEnded = batting.currentMatchBalls % 6 == 0;
		}
		if (!wide)
			striker.BatsmanList.BallsPlayed++;
		batting.currentMatchScores += conceded;
		striker.BatsmanList.RunsScored += runs;
		bowler.BowlerList.RunsGiven += conceded;
		overRuns += conceded;
		partnership = wicket ? 0 : partnership + conceded;
		if (runs == 4)
			overFours++;
		if (runs == 6)
			overSixes++;
		if (wicket)
		{
			batting.currentMatchWickets++;
			bowler.BowlerList.Wicket++;
			striker.BatsmanList.Status = "b " + bowler.ScoreboardName;
			overWickets++;
		}
		if (result == streakResult)
			streak++;
		else
		{
			streakResult = result;
			streak = 1;
		}

		if (myBatting)
		{
			if (!wide)
				UserProfileList.BallsFaced++;
			UserProfileList.RunsScored += runs;
			if (runs == 4)
			{
				UserProfileList.Fours++;
				CurrencyPoints.FourPoints++;
				Scoreboard.instance.UpdatePointsCaps(6, 0);
			}
			else if (runs == 6)
			{
				UserProfileList.Sixes++;
				CurrencyPoints.SixPoints++;
				Scoreboard.instance.UpdatePointsCaps(8, 0);
			}
			else if (runs > 0)
			{
				CurrencyPoints.RunPoints += runs;
				Scoreboard.instance.UpdatePointsCaps(runs, 0);
			}
			BattingAchievements(striker, runs, wicket, runsBefore);
			UserStarCaps.FourAndSixInOver = BattingCap(UserStarCaps.FourAndSixInOver, overFours > 0 && overSixes > 0);
			UserStarCaps.MaxRunsInOver = BattingCap(UserStarCaps.MaxRunsInOver, overRuns >= 30);
			UserStarCaps.PartnerShipCaps = BattingCap(UserStarCaps.PartnerShipCaps, partnership >= 50);
		}
		else
		{
			if (!wide && !noBall)
				UserProfileList.BallsBowled++;
			else
				UserProfileList.ExtrasBowled++;
			UserProfileList.RunsGiven += conceded;
			if (wicket)
			{
				UserProfileList.WicketsTaken++;
				CurrencyPoints.WicketPoints++;
				Scoreboard.instance.UpdatePointsCaps(10, 0);
			}
			BowlingAchievements(runs, wicket, wide, overRunsBefore);
		}

		if (runs % 2 == 1)
			ChangeStrike();
		if (wicket && !AllOut())
		{
			// The next batsman in the order comes in at the striker's end.
			CONTROLLER.StrikerIndex = Mathf.Max(CONTROLLER.StrikerIndex, CONTROLLER.NonStrikerIndex) + 1;
			batting.PlayerList[CONTROLLER.StrikerIndex].BatsmanList.Status = "not out";
		}
		Scoreboard.instance.UpdateScoreboard();
		// The match in progress is kept for AutoSave here.
		AutoSave.SaveGame();

		if (runs == 4 || runs == 6 || wicket)
		{
			PlayCommentarySound(wicket ? "Out" : runs == 4 ? "Four" : "Six");
			action = ANIMATING;
			AnimationScreen.instance.StartAnimation(wicket ? 2 : runs == 4 ? 0 : 1);
		}
		else
			NextBall();
		return true;
	}

	// What the player's batsmen win during play: a run of fours or sixes, 12 sixes in the innings, a batsman's
	// 50 and 100, and a golden duck.
	void BattingAchievements(Player striker, int runs, bool wicket, int runsBefore)
	{
		if (runs == 4 || runs == 6)
			inningsBoundaries++;
		if (runs == 4 && streak == 3)
			Achieved(1);
		if (runs == 4 && streak == 6)
			Achieved(13);
		if (runs == 6)
		{
			if (streak == 3)
				Achieved(8);
			if (streak == 6)
				Achieved(14);
			if (++inningsSixes == 12)
				Achieved(12);
		}
		if (runsBefore < 50 && striker.BatsmanList.RunsScored >= 50)
			Achieved(7);
		if (runsBefore < 100 && striker.BatsmanList.RunsScored >= 100)
			Achieved(4);
		if (wicket && striker.BatsmanList.BallsPlayed == 1)
			Achieved(19);
	}

	// A cap the player's innings earns in play (a four and a six in an over, a 30-run over, a 50 partnership), once a match.
	int BattingCap(int cap, bool earned)
	{
		if (cap > 0 || !earned)
			return cap;
		Scoreboard.instance.UpdatePointsCaps(0, 1);
		return 1;
	}

	// What the player's bowlers win or give away during play: a run of wickets, three sixes in a row, 20 runs in
	// an over, six wides in the innings.
	void BowlingAchievements(int runs, bool wicket, bool wide, int overRunsBefore)
	{
		if (wicket && streak == 3)
			Achieved(11);
		if (wicket && streak == 6)
			Achieved(10);
		if (runs == 6 && streak == 3)
			Achieved(21);
		if (overRunsBefore < 20 && overRuns >= 20)
			Achieved(20);
		if (wide && ++inningsWides == 6)
			Achieved(23);
	}

	// The player's batting innings is over: its run rate, a batsman's strike rate, no boundary, all out.
	void InningsAchievements()
	{
		Team batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		if (batting.currentMatchBalls > 0 && batting.currentMatchScores * 6 > 10 * batting.currentMatchBalls)
			Achieved(3);
		foreach (Player player in batting.PlayerList)
			if (player.BatsmanList.BallsPlayed > 0 && player.BatsmanList.RunsScored >= 3 * player.BatsmanList.BallsPlayed)
			{
				Achieved(5);
				break;
			}
		if (inningsBoundaries == 0)
			Achieved(22);
		if (AllOut())
			Achieved(24);
	}

	// A hall of fame or shame entry won during play, pushed as GameOverScreen pushes those of the result.
	void Achieved(int id)
	{
		int achvId = CONTROLLER.isFreeVersion ? -1 : id;
		if (AchivementHolder.instance != null && achvId >= 0) AchivementHolder.instance.PushId(achvId);
	}

	void ChangeStrike()
	{
		int striker = CONTROLLER.StrikerIndex;
		CONTROLLER.StrikerIndex = CONTROLLER.NonStrikerIndex;
		CONTROLLER.NonStrikerIndex = striker;
	}

	bool AllOut()
	{
		Team batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		return batting.currentMatchWickets >= Mathf.Min(CONTROLLER.totalWickets, batting.PlayerList.Length - 1);
	}

	/// <summary>
	/// The second innings, or a challenge taken up, chases TargetToChase: one run more wins.
	/// </summary>
	public virtual bool Chasing()
	{
		if (CONTROLLER.PlayModeSelected == 2)
			return CONTROLLER.PrefabCallingType == 1;
		return CONTROLLER.BattingTeamIndex != FirstBattingTeam();
	}

	/// <summary>
	/// The four, six or wicket animation has ended.
	/// </summary>
	public virtual void AnimationCompleted()
	{
		NextBall();
	}

	void NextBall()
	{
		Team batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		if (overEnded)
		{
			if (overRuns == 0)
			{
				CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].BowlerList.Maiden++;
				if (CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex)
				{
					CurrencyPoints.MaidenPoints++;
					Scoreboard.instance.UpdatePointsCaps(50, 0);
					if (overWickets > 0)
						Achieved(2);
				}
				else
					Achieved(18);
			}
			overRuns = overWickets = overFours = overSixes = 0;
			ChangeStrike();
		}
		if (AllOut() || batting.currentMatchBalls >= CONTROLLER.totalOvers * 6 || (Chasing() && batting.currentMatchScores > CONTROLLER.TargetToChase))
			EndInnings();
		else if (overEnded)
			StartOver();
		else
			ReadyToBowl();
	}

	void EndInnings()
	{
		BowlingControls.instance.Hide(true);
		if (CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
			InningsAchievements();
		// A challenge is a single innings.
		if (CONTROLLER.PlayModeSelected != 2 && !Chasing())
		{
			CONTROLLER.TargetToChase = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores;
			CONTROLLER.BowlingTeamIndex = CONTROLLER.BattingTeamIndex;
			CONTROLLER.BattingTeamIndex = CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex ? CONTROLLER.opponentTeamIndex : CONTROLLER.myTeamIndex;
			OpenInnings();
			AutoSave.SaveGame();
			StartInnings();
			return;
		}
		action = MATCHOVER;
		CONTROLLER.firstTimeInTheGame = 0;
		UserProfileList.TimeInGame += (int)(secondsPlayed / 60);
		AutoSave.DeleteFile();
		// A win is greeted with fireworks; destroyFireWorks goes on to the result.
		if (CONTROLLER.PlayModeSelected != 2 && CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores > CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores)
		{
			GameObject fireworks = Instantiate(Resources.Load("Prefabs/Fireworks")) as GameObject;
			fireworks.name = "Fireworks";
		}
		else
			ShowResult();
	}

	public virtual void destroyFireWorks()
	{
		Destroy(GameObject.Find("Fireworks"));
		ShowResult();
	}

	// What follows the match: the game-over screen, or in challenge mode the challenge screens: the
	// one sending the challenge just set, or the result of the challenge taken up.
	void ShowResult()
	{
		if (CONTROLLER.PlayModeSelected != 2)
			GameOverScreen.instance.Hide(false);
		else if (CONTROLLER.PrefabCallingType == 0)
			Instantiate(Resources.Load("Prefabs/SendChallengeScreen"));
		else
		{
			// Passing the target wins and reaching it ties; a bowling challenge is won by holding the
			// opponent under it.
			int margin = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores - CONTROLLER.TargetToChase;
			if (CONTROLLER.meFirstBatting == 0)
				margin = -margin;
			Instantiate(Resources.Load("Prefabs/" + (margin > 0 ? "Won" : margin == 0 ? "Tied" : "Lost") + "ChallengeScreen"));
		}
	}

	/// <summary>
	/// The scoreboard's pause button: the match stops under the pause screen.
	/// </summary>
	public virtual void PauseGame()
	{
		isGamePaused = true;
		Time.timeScale = 0;
		PauseGameScreen.instance.Hide(false);
	}

	public virtual void ResumeGame()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		PauseGameScreen.instance.Hide(true);
	}

	/// <summary>
	/// Back from the pause screen's settings, help or quit confirm to the pause screen.
	/// </summary>
	public virtual void AgainToGamePauseScreen()
	{
		PauseGameScreen.instance.Hide(false);
	}

	// Commentary is a sound: the clip asked for is logged while commentary is on.
	public virtual void PlayCommentarySound(string sound)
	{
		if (CONTROLLER.CommentaryVal == 1)
			Debug.Log("Sound: commentary " + sound);
	}

	/// <summary>
	/// Leaves the Ground scene for MainMenu, where GUIModel opens the page CONTROLLER.CurrentMenu
	/// names.
	/// </summary>
	public virtual void GameQuitted()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		GameObject loadScene = Instantiate(Resources.Load("Prefabs/LoadScene")) as GameObject;
		loadScene.name = "LoadScene";
	}
}
