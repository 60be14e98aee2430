// The MainMenu scene's controller: wires the pages and opens the one the game left off at.
using System.Linq;
using UnityEngine;

public class GUIModel : MonoBehaviour
{
	public static GUIModel instance;

	protected virtual void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Runs once the pages have woken: each page gets its button delegates, then the page that
	/// CONTROLLER.CurrentMenu names is shown.
	/// </summary>
	protected virtual void Start()
	{
		LandingPage.instance.addEventListener();
		MainMenu.instance.addEventListener();
		// quick play pages
		QuickPlay.instance.addEventListener();
		TossPage.instance.addEventListener();
		SquadPage.instance.addEventListener();
		EditPlayer.instance.addEventListener();
		EditTeam.instance.addEventListener();

		// tournament pages
		TournamentPlay.instance.addEventListener();
		LeaguePage.instance.addEventListener();
		QuaterFinal.instance.addEventListener();
		SemiFinal.instance.addEventListener();
		Final.instance.addEventListener();
		TournamentMenu.instance.addEventListener();
		ChooseTeams.instance.addEventListener();
		WPLTournamentMenu.instance.addEventListener();
		WPLLeaguePage.instance.addEventListener();
		PointsTable.instance.addEventListener();
		WPLLeagueRound.instance.addEventListener();
		AutoGenerate.instance.addEventListener();
		WPLPlayOff.instance.addEventListener();
		WPLFinal.instance.addEventListener();

		// challenge login
		ChallengeLogin.instance.addEventListener();
		// challenge pages
		ChallengeHome.instance.addEventListener();
		ChallengeScreenScript.instance.addEventListener();
		NewChallengeScreen.instance.addEventListener();

		switch (CONTROLLER.CurrentMenu)
		{
			case "GameMode":
				// The landing page opens the session; back from a match the main menu opens.
				LandingPage.instance.ShowMe();
				CONTROLLER.CurrentMenu = "MainMenu";
				break;
			// Back from a tournament match, the tournament's page (once: after a later match, the main menu).
			case "League":
				LeaguePage.instance.ShowMe();
				CONTROLLER.CurrentMenu = "MainMenu";
				break;
			case "Quater":
				QuaterFinal.instance.ShowMe();
				CONTROLLER.CurrentMenu = "MainMenu";
				break;
			case "Semi":
				SemiFinal.instance.ShowMe();
				CONTROLLER.CurrentMenu = "MainMenu";
				break;
			case "Final":
				Final.instance.ShowMe();
				CONTROLLER.CurrentMenu = "MainMenu";
				break;
			case "WPLLeaguePage":
				WPLLeaguePage.instance.ShowMe();
				CONTROLLER.CurrentMenu = "MainMenu";
				break;
			case "WPLPlayOff":
				WPLPlayOff.instance.ShowMe();
				CONTROLLER.CurrentMenu = "MainMenu";
				break;
			// Back from a challenge match: the challenge home page, or a new challenge to the same opponent.
			case "ChallengeHome":
				ChallengeHome.instance.ShowMe();
				break;
			case "NewGame":
				NewChallengeScreen.instance.ShowMe();
				break;
			// The web edition opens on the controls page (mouse layout); its continue leads to the menus.
			case "Controls":
				CONTROLLER.controlPageKeyOrTouch = "mouse";
				GameObject controls = Instantiate(Resources.Load("Prefabs/13_MouseControls")) as GameObject;
				controls.name = "13_Controls";
				controls.transform.localPosition = new Vector3(0, 0, 1);
				break;
			default:
				MainMenu.instance.ShowMe();
				break;
		}
	}

	/// <summary>
	/// The tournament button: a saved tournament of the mode opens the tournament menu (continue or
	/// restart); otherwise WCC starts at the team and overs choice, WPL/FCL at the choice of teams.
	/// </summary>
	public virtual void TournamentSelected()
	{
		if (LoadSavedTournament())
		{
			TournamentMenu.instance.ShowMe();
			return;
		}
		// Nothing of this mode is saved: its tournament starts from nothing, as a restart does.
		CONTROLLER.TournamentStage = CONTROLLER.previousWinCount = CONTROLLER.GroupMatchID = 0;
		CONTROLLER.storedLeagueResult = string.Empty;
		if (CONTROLLER.gameMode == "WCC")
			TournamentPlay.instance.ShowMe();
		else
			ChooseTeams.instance.ShowMe();
	}

	/// <summary>
	/// Before an unfinished tournament match is resumed: its tournament is loaded and, in WPL/FCL,
	/// the page of its stage sets up the two sides (and their points table rows) as when it started.
	/// </summary>
	public virtual void ContinueFromSavedMatch()
	{
		LoadSavedTournament();
		if (CONTROLLER.gameMode == "WCC")
			return;
		if (CONTROLLER.TournamentStage == 0)
		{
			WPLLeaguePage.instance.ShowMe();
			WPLLeaguePage.instance.HideMe();
		}
		else if (CONTROLLER.TournamentStage == 1)
		{
			WPLPlayOff.instance.ShowMe();
			WPLPlayOff.instance.HideMe();
		}
		else
		{
			WPLFinal.instance.ShowMe();
			WPLFinal.instance.HideMe();
		}
	}

	// The mode's saved tournament: team and overs, and its stage with the results so far; false
	// when no stage of it is saved (nothing played yet).
	private bool LoadSavedTournament()
	{
		LoadPlayerPrefs.instance.GetTournamentList();
		if (CONTROLLER.gameMode == "WCC")
		{
			if (!PlayerPrefs.HasKey("TournamentStageList"))
				return false;
			LoadPlayerPrefs.instance.GetTournamentStage();
			return true;
		}
		if (!PlayerPrefs.HasKey(CONTROLLER.gameMode + "TournamentStageList"))
			return false;
		LoadPlayerPrefs.instance.GetWPLTournamentStage();
		// The play-offs and the final come after the whole league.
		if (CONTROLLER.TournamentStage > 0)
			CONTROLLER.GroupMatchID = WPLLeaguePage.instance.LeagueMatches.Length;
		return true;
	}

	/// <summary>
	/// CONTROLLER.SortedPointsTable gets the rows of WPLPointsTable (positions in WPLTeamList) by
	/// points (field 4), then run rate (field 5), highest first; equal rows keep their order.
	/// </summary>
	public virtual void SortPointsTable()
	{
		CONTROLLER.SortedPointsTable = Enumerable.Range(0, CONTROLLER.WPLPointsTable.Length)
			.OrderByDescending(i => int.Parse(CONTROLLER.WPLPointsTable[i].Split('&')[4]))
			.ThenByDescending(i => float.Parse(CONTROLLER.WPLPointsTable[i].Split('&')[5])).ToArray();
	}

	public virtual void OpenLink()
	{
		Application.OpenURL(StoreLink("full"));
	}

	public virtual void OpenBWLink()
	{
		Application.OpenURL(StoreLink("bw"));
	}

	public virtual void OpenCHLink()
	{
		Application.OpenURL(StoreLink("ch"));
	}

	// The free edition's links (BUY FULL GAME: "full"; the promo icons: two other games, "bw" and "ch"),
	// each a page in the store this build is made for.
	private string StoreLink(string app)
	{
		return "http://apps.cricketgame.example/" + CONTROLLER.STORE + "/" + app;
	}
}
