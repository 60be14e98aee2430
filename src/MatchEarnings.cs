/*
 * Builds the end-of-match earnings panel, which totals the points and caps earned in a match from
 * the static counters in CurrencyPoints and UserStarCaps and shows them in a table of TabDetails
 * rows. SetMatchEarnings has to run before the panel is shown. It works out the Facebook challenge
 * bonus, computes both totals, persists caps and opens the points view. The Points and Caps
 * buttons then switch the same rows between two layouts. A row is pushed to z -10 before filling,
 * and FillTabDetails brings it back to z 0. The panel itself moves between CONTROLLER.SHOWPOS and
 * HIDEPOS, and Continue or the back key hands control back through GameModel action codes or
 * challenge coroutines.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MatchEarnings : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to whichever instance woke last.
	/// </summary>
	[NonSerialized]
	public static MatchEarnings instance;

	public UIButton PointsBtn;

	public UIButton CapsBtn;

	public UIButton GetMoreCoinsBtn;

	public UIButton ContinueBtn;

	public SpriteText TotalPoints;

	public SpriteText TotalCaps;

	public UIStateToggleBtn SplitLine_01;

	public UIStateToggleBtn SplitLine_02;

	public UIStateToggleBtn SplitLine_03;

	public SpriteText Title_01;

	public SpriteText Title_02;

	public SpriteText Title_03;

	public UIStateToggleBtn Blocker;

	/// <summary>
	/// Both views write rows up to index 7 in their fullest branch, so the array needs eight
	/// entries for those cases.
	/// </summary>
	public TabDetails[] TableDetails;

	/// <summary>
	/// True from ShowMe until HideMe runs.
	/// </summary>
	public bool BackKeyEnable;

	/// <summary>
	/// Bonus caps for Facebook challenge mode 2. It is added only to the displayed caps total and
	/// the caps row, never to UserStarCaps.inMatchCaps.
	/// </summary>
	private int winnerCaps;

	protected virtual void Awake()
	{
		instance = this;
		// The panel starts off-screen and appears only through ShowMe.
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		if (CONTROLLER.STORE == "samsung" || CONTROLLER.STORE == "chrome" || CONTROLLER.STORE == "intel" || CONTROLLER.STORE == "facebook")
		{
			Vector3 coinsBtnPosition = GetMoreCoinsBtn.gameObject.transform.localPosition;
			coinsBtnPosition.z = -10;
			GetMoreCoinsBtn.gameObject.transform.localPosition = coinsBtnPosition;
		}
	}

	protected virtual void Start()
	{
		PointsBtn.SetValueChangedDelegate(DisplayPointsEarned);
		CapsBtn.SetValueChangedDelegate(DisplayCapsEarned);
		GetMoreCoinsBtn.SetValueChangedDelegate(PointsPurchase);
		ContinueBtn.SetValueChangedDelegate(HideMe);
		// Only the alpha is changed, leaving the blocker's material 70% opaque.
		Color blockerColor = Blocker.gameObject.renderer.material.color;
		blockerColor.a = 0.7f;
		Blocker.gameObject.renderer.material.color = blockerColor;
	}

	public virtual void SetMatchEarnings()
	{
		// Reset on every call so a bonus from an earlier match cannot carry over.
		winnerCaps = 0;
		// A win or a tie pays 2, 6 or 10 by difficulty and a loss pays 1, 3 or 5. For example,
		// losing on "medium" gives 3. Any other difficulty string leaves the bonus at 0.
		if (CONTROLLER.STORE == "facebook" && CONTROLLER.faceBookGameMode == 2)
		{
			if (CONTROLLER.gameWonBy == 0 || GameOverScreen.instance.MatchTie)
			{
				if (CONTROLLER.difficultyMode == "easy")
				{
					winnerCaps = 2;
				}
				else if (CONTROLLER.difficultyMode == "medium")
				{
					winnerCaps = 6;
				}
				else if (CONTROLLER.difficultyMode == "hard")
				{
					winnerCaps = 10;
				}
			}
			else if (CONTROLLER.difficultyMode == "easy")
			{
				winnerCaps = 1;
			}
			else if (CONTROLLER.difficultyMode == "medium")
			{
				winnerCaps = 3;
			}
			else if (CONTROLLER.difficultyMode == "hard")
			{
				winnerCaps = 5;
			}
		}
		// SetCapsEarned may set the all-out, boundary and run-rate flags before it sums them, so
		// it must run before the caps total is read below.
		SetPointsEarned();
		SetCapsEarned();
		DisplayPointsEarned(null);
		TotalPoints.Text = string.Empty + CurrencyPoints.inMatchPoints;
		// For example, inMatchCaps 4 with a hard win bonus of 10 shows 14.
		TotalCaps.Text = string.Empty + (UserStarCaps.inMatchCaps + winnerCaps);
	}

	public virtual void DisplayPointsEarned(IUIObject Control)
	{
		int myScore = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores;
		int opponentScore = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores;
		string matchWon = "0";
		// Only a strictly higher score counts, so a tie shows "0" in the win row.
		if (myScore > opponentScore)
		{
			matchWon = "1";
		}
		// Disabling the active tab's button and enabling the other gives a two-tab toggle.
		PointsBtn.controlIsEnabled = false;
		CapsBtn.controlIsEnabled = true;
		SplitLine_01.Hide(false);
		SplitLine_02.Hide(false);
		SplitLine_03.Hide(false);
		Title_01.Hide(false);
		Title_02.Hide(false);
		Title_03.Hide(false);
		Title_03.Text = "Total Points";
		string totalText = null;
		// Pass i parks only row i, and the store branch below then refills rows 3 onward on every
		// pass. A row ends up visible only if something fills it after it is parked, so rows that
		// no branch fills stay at z -10.
		for (int i = 0; i < TableDetails.Length; i++)
		{
			Vector3 holderPosition = TableDetails[i]._holder.transform.localPosition;
			holderPosition.z = -10;
			TableDetails[i]._holder.transform.localPosition = holderPosition;
			if (i == 0)
			{
				// The multipliers 1, 6, 8, 10, 50 and 50 repeat the weights in SetPointsEarned,
				// and the two places must stay in step. For example, 3 fours give 18.
				totalText = string.Empty + CurrencyPoints.RunPoints * 1;
				FillTabDetails(0, "Running between wickets", CurrencyPoints.RunPoints.ToString(), 1.ToString(), totalText);
			}
			if (i == 1)
			{
				totalText = string.Empty + CurrencyPoints.FourPoints * 6;
				FillTabDetails(1, "Fours", CurrencyPoints.FourPoints.ToString(), 6.ToString(), totalText);
			}
			if (i == 2)
			{
				totalText = string.Empty + CurrencyPoints.SixPoints * 8;
				FillTabDetails(2, "Sixes", CurrencyPoints.SixPoints.ToString(), 8.ToString(), totalText);
			}
			// Non-Facebook stores and Facebook modes 0 and 3 get the full table. Modes 1 and 2 get
			// only the hall-of-fame row and an optional win row, in rows 3 and 4.
			if (!(CONTROLLER.STORE == "facebook") || CONTROLLER.faceBookGameMode == 0 || CONTROLLER.faceBookGameMode == 3)
			{
				totalText = string.Empty + CurrencyPoints.WicketPoints * 10;
				FillTabDetails(3, "Wickets Taken", CurrencyPoints.WicketPoints.ToString(), 10.ToString(), totalText);
				totalText = string.Empty + CurrencyPoints.MaidenPoints * 50;
				FillTabDetails(4, "Maiden bowled", CurrencyPoints.MaidenPoints.ToString(), 50.ToString(), totalText);
				totalText = string.Empty + 1 * CurrencyPoints.WinningPoints;
				// The per-count column always shows 300, while the total comes from WinningPoints.
				FillTabDetails(5, "Winning a match", matchWon, 300.ToString(), totalText);
				if (!CONTROLLER.isFreeVersion || CONTROLLER.STORE == "facebook")
				{
					totalText = string.Empty + CurrencyPoints.HOFPoints * 50;
					FillTabDetails(6, "Hall of fame achieved", CurrencyPoints.HOFPoints.ToString(), 50.ToString(), totalText);
					// Only the values 200, 300, 500 and 1000 map to a round label. Any other value
					// leaves row 7 unfilled and parked.
					if (CurrencyPoints.RoundEntryPoints == 200)
					{
						FillTabDetails(7, "Entering QuaterFinal", "1", CurrencyPoints.RoundEntryPoints.ToString(), CurrencyPoints.RoundEntryPoints.ToString());
					}
					else if (CurrencyPoints.RoundEntryPoints == 300)
					{
						FillTabDetails(7, "Entering SemiFinal", "1", CurrencyPoints.RoundEntryPoints.ToString(), CurrencyPoints.RoundEntryPoints.ToString());
					}
					else if (CurrencyPoints.RoundEntryPoints == 500)
					{
						FillTabDetails(7, "Entering Final", "1", CurrencyPoints.RoundEntryPoints.ToString(), CurrencyPoints.RoundEntryPoints.ToString());
					}
					else if (CurrencyPoints.RoundEntryPoints == 1000)
					{
						FillTabDetails(7, "Winning the tournament", "1", CurrencyPoints.RoundEntryPoints.ToString(), CurrencyPoints.RoundEntryPoints.ToString());
					}
				}
			}
			else if (CONTROLLER.faceBookGameMode == 1 || CONTROLLER.faceBookGameMode == 2)
			{
				totalText = string.Empty + CurrencyPoints.HOFPoints * 50;
				FillTabDetails(3, "Hall of fame achieved", CurrencyPoints.HOFPoints.ToString(), 50.ToString(), totalText);
				if (CurrencyPoints.WinningPoints > 0)
				{
					totalText = string.Empty + 1 * CurrencyPoints.WinningPoints;
					FillTabDetails(4, "Winning a match", matchWon, CurrencyPoints.WinningPoints.ToString(), totalText);
				}
			}
		}
	}

	public virtual void DisplayCapsEarned(IUIObject Control)
	{
		PointsBtn.controlIsEnabled = true;
		CapsBtn.controlIsEnabled = false;
		// The caps view hides the first two split lines and titles, and passes empty count and
		// per-count columns, so only the description and total remain.
		SplitLine_01.Hide(true);
		SplitLine_02.Hide(true);
		SplitLine_03.Hide(false);
		Title_01.Hide(true);
		Title_02.Hide(true);
		Title_03.Hide(false);
		Title_03.Text = "Total Caps";
		for (int i = 0; i < TableDetails.Length; i++)
		{
			Vector3 holderPosition = TableDetails[i]._holder.transform.localPosition;
			holderPosition.z = -10;
			TableDetails[i]._holder.transform.localPosition = holderPosition;
			if (i == 0)
			{
				FillTabDetails(0, "A four and six hit in an over", string.Empty, string.Empty, UserStarCaps.FourAndSixInOver.ToString());
			}
			if (i == 1)
			{
				FillTabDetails(1, "Partnership with 50+ runs", string.Empty, string.Empty, UserStarCaps.PartnerShipCaps.ToString());
			}
			if (i == 2)
			{
				FillTabDetails(2, "30 and above runs scored in an over", string.Empty, string.Empty, UserStarCaps.MaxRunsInOver.ToString());
			}
			if (i == 3)
			{
				FillTabDetails(3, "70% and above runs scored in boundaries", string.Empty, string.Empty, UserStarCaps.ScoringMoreinBoundaries.ToString());
			}
			if (!(CONTROLLER.STORE == "facebook") || CONTROLLER.faceBookGameMode == 0 || CONTROLLER.faceBookGameMode == 3)
			{
				FillTabDetails(4, "Opponent run rate restricted to < 2", string.Empty, string.Empty, UserStarCaps.RestrictingOpponent.ToString());
				FillTabDetails(5, "Opponent all out in an inning", string.Empty, string.Empty, UserStarCaps.AllOutOpponent.ToString());
				if (!CONTROLLER.isFreeVersion || CONTROLLER.STORE == "facebook")
				{
					FillTabDetails(6, "Hall of fame achieved", string.Empty, string.Empty, UserStarCaps.AchievementCaps.ToString());
					// Matches the round-entry caps values 2, 3, 5 and 10, mirroring the points
					// view. Other values leave row 7 parked.
					if (UserStarCaps.NextRoundEntryCaps == 2)
					{
						FillTabDetails(7, "Entering QuaterFinal", string.Empty, string.Empty, UserStarCaps.NextRoundEntryCaps.ToString());
					}
					else if (UserStarCaps.NextRoundEntryCaps == 3)
					{
						FillTabDetails(7, "Entering SemiFinal", string.Empty, string.Empty, UserStarCaps.NextRoundEntryCaps.ToString());
					}
					else if (UserStarCaps.NextRoundEntryCaps == 5)
					{
						FillTabDetails(7, "Entering Final", string.Empty, string.Empty, UserStarCaps.NextRoundEntryCaps.ToString());
					}
					else if (UserStarCaps.NextRoundEntryCaps == 10)
					{
						FillTabDetails(7, "Winning the tournament", string.Empty, string.Empty, UserStarCaps.NextRoundEntryCaps.ToString());
					}
				}
			}
			else if (CONTROLLER.faceBookGameMode == 1 || CONTROLLER.faceBookGameMode == 2)
			{
				FillTabDetails(4, "Hall of fame achieved", string.Empty, string.Empty, UserStarCaps.AchievementCaps.ToString());
				// winnerCaps is positive only in mode 2, as set by SetMatchEarnings. A tie is
				// checked before gameWonBy, and gameWonBy 1 is labelled as participation.
				if (winnerCaps > 0)
				{
					if (GameOverScreen.instance.MatchTie)
					{
						FillTabDetails(5, "Tied the challenge", string.Empty, string.Empty, winnerCaps.ToString());
					}
					else if (CONTROLLER.gameWonBy == 0)
					{
						FillTabDetails(5, "Winning the challenge", string.Empty, string.Empty, winnerCaps.ToString());
					}
					else if (CONTROLLER.gameWonBy == 1)
					{
						FillTabDetails(5, "Participating the challenge", string.Empty, string.Empty, winnerCaps.ToString());
					}
				}
			}
		}
	}

	private void FillTabDetails(int index, string desc, string noOfCount, string ptsPerCount, string totalPts)
	{
		// Setting z back to 0 undoes the -10 applied by the display loops, which makes the row
		// visible again before its texts are written.
		Vector3 holderPosition = TableDetails[index]._holder.transform.localPosition;
		holderPosition.z = 0;
		TableDetails[index]._holder.transform.localPosition = holderPosition;
		holderPosition = TableDetails[index]._holder.transform.localPosition;
		holderPosition.z = 0;
		TableDetails[index]._holder.transform.localPosition = holderPosition;
		TableDetails[index]._descText.Text = desc;
		TableDetails[index]._noOfCount.Text = noOfCount;
		TableDetails[index]._ptsPerCount.Text = ptsPerCount;
		TableDetails[index]._totalPts.Text = totalPts;
	}

	public virtual void SetPointsEarned()
	{
		// For example, RunPoints 20, 2 fours, 1 six and WinningPoints 300 give 20 + 12 + 8 + 300 =
		// 340.
		CurrencyPoints.inMatchPoints = CurrencyPoints.RunPoints + CurrencyPoints.FourPoints * 6 + CurrencyPoints.SixPoints * 8 + CurrencyPoints.WicketPoints * 10 + CurrencyPoints.MaidenPoints * 50 + CurrencyPoints.HOFPoints * 50 + CurrencyPoints.WinningPoints + CurrencyPoints.RoundEntryPoints;
	}

	public virtual void SetCapsEarned()
	{
		// Ten or more opponent wickets sets the flag to 1 rather than adding to it, so repeated
		// calls do not stack it. Challenge modes 1 and 2 skip this cap.
		if (CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchWickets >= 10 && CONTROLLER.faceBookGameMode != 1 && CONTROLLER.faceBookGameMode != 2)
		{
			UserStarCaps.AllOutOpponent = 1;
			Scoreboard.instance.UpdatePointsCaps(0, 1);
		}
		// FourPoints and SixPoints are counts, so boundary runs are counts × 4 and × 6. The ratio
		// × 10 ≥ 7 means at least 70%. For example, 84 of 120 runs gives 7. With a score of 0 the
		// float division yields Infinity or NaN, and myScore > 0 then rejects it.
		float boundaryRuns = CurrencyPoints.FourPoints * 4 + CurrencyPoints.SixPoints * 6;
		int myScore = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores;
		if (boundaryRuns / (float)myScore * 10.0f >= 7.0f && myScore > 0)
		{
			UserStarCaps.ScoringMoreinBoundaries = 1;
			Scoreboard.instance.UpdatePointsCaps(0, 1);
		}
		// Applies when the player batted first or won, outside challenge modes 1 and 2.
		if ((CONTROLLER.meFirstBatting == 1 || CONTROLLER.gameWonBy == 0) && CONTROLLER.faceBookGameMode != 1 && CONTROLLER.faceBookGameMode != 2)
		{
			int opponentScore = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores;
			int opponentBalls = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchBalls;
			// The ball-count guard avoids dividing by zero when the opponent faced no balls.
			if (opponentBalls > 0)
			{
				// Runs per over, for example 30 runs off 120 balls gives 1.5, which earns the cap.
				float runRate = (float)opponentScore / (float)opponentBalls * 6f;
				if (runRate < 2f)
				{
					UserStarCaps.RestrictingOpponent = 1;
					Scoreboard.instance.UpdatePointsCaps(0, 1);
				}
			}
		}
		// Sums every cap counter. winnerCaps is excluded and is added only for display.
		UserStarCaps.inMatchCaps = UserStarCaps.FourAndSixInOver + UserStarCaps.AchievementCaps + UserStarCaps.RestrictingOpponent + UserStarCaps.AllOutOpponent + UserStarCaps.MaxRunsInOver + UserStarCaps.ScoringMoreinBoundaries + UserStarCaps.PartnerShipCaps + UserStarCaps.NextRoundEntryCaps;
		// Persists the caps right after summing, so the flags set above are saved too.
		SavePlayerPrefs.SetUserCaps();
	}

	public virtual void PointsPurchase(IUIObject Control)
	{
		// Outside Facebook, this panel is hidden and a purchase page prefab is created at SHOWPOS.
		// On Facebook, a loading page is shown at z 0.5 and the page's JavaScript "purchase"
		// function is called through Application.ExternalCall, while this panel stays in place.
		if (CONTROLLER.STORE != "facebook")
		{
			gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
			GameObject original = Resources.Load("Prefabs/21_PurchasePage") as GameObject;
			GameObject purchasePage = (GameObject)Instantiate(original);
			purchasePage.name = "PurchasePage";
			purchasePage.transform.localPosition = CONTROLLER.SHOWPOS;
		}
		else
		{
			GameObject original = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
			GameObject loadingPage = (GameObject)Instantiate(original);
			loadingPage.name = "LoadingPage";
			loadingPage.transform.localPosition = CONTROLLER.SHOWPOS;
			Vector3 loadingPosition = loadingPage.transform.localPosition;
			loadingPosition.z = 0.5f;
			loadingPage.transform.localPosition = loadingPosition;
			Application.ExternalCall("purchase");
		}
	}

	public virtual void HideMe(IUIObject Control)
	{
		BackKeyEnable = false;
		// ShowAd is requested both before and after GameModel is told action -1. Each call is
		// skipped when no AdIntegrate instance exists.
		if (AdIntegrate.instance != null)
		{
			AdIntegrate.instance.ShowAd();
		}
		GameModel.instance.UpdateAction(-1);
		if (AdIntegrate.instance != null)
		{
			AdIntegrate.instance.ShowAd();
		}
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		// Facebook challenge modes hand off to a PHPIntegrator coroutine instead of the game-over
		// screen. Mode 1 sends a challenge and mode 2 accepts one.
		if (CONTROLLER.faceBookGameMode == 1 && CONTROLLER.STORE == "facebook")
		{
			StartCoroutine_Auto(PHPIntegrator.instance.SendChallengeToPHP());
		}
		else if (CONTROLLER.faceBookGameMode == 2 && CONTROLLER.STORE == "facebook")
		{
			StartCoroutine_Auto(PHPIntegrator.instance.AcceptChallengeDataToPHP());
		}
		else
		{
			// Otherwise the game-over screen is brought on-screen and GameModel receives action 8.
			GameOverScreen.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
			GameModel.instance.UpdateAction(8);
		}
	}

	/// <summary>
	/// Only moves and flags the panel and does not fill it, so SetMatchEarnings must already have
	/// run. GameModel receives action 7 and the ad is hidden while the panel is up.
	/// </summary>
	public virtual void ShowMe()
	{
		BackKeyEnable = true;
		GameModel.instance.UpdateAction(7);
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		if (AdIntegrate.instance != null)
		{
			AdIntegrate.instance.HideAd();
		}
	}

	public virtual void BackKeySelected()
	{
		// The back key behaves exactly like pressing Continue.
		HideMe(ContinueBtn);
	}
}
/// <summary>
/// One table row: a holder object whose z decides visibility, plus description, count, per-count
/// and total texts.
/// </summary>
[Serializable]
public class TabDetails
{
	public GameObject _holder;

	public SpriteText _descText;

	public SpriteText _noOfCount;

	public SpriteText _ptsPerCount;

	public SpriteText _totalPts;
}
