// The MainMenu scene's controller (missing from the first commit): wires the pages and opens the one the game left off at.
// Skeleton beyond Start: TournamentSelected, ContinueFromSavedMatch and SortPointsTable are filled by issue 7, the links by issue 3.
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
		// quick play pages (issue 4)
		QuickPlay.instance.addEventListener();
		TossPage.instance.addEventListener();
		SquadPage.instance.addEventListener();
		EditPlayer.instance.addEventListener();
		EditTeam.instance.addEventListener();

		// tournament pages (issue 7)

		// challenge login (issue 9)
		ChallengeLogin.instance.addEventListener();
		// challenge pages (issue 10)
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

	public virtual void TournamentSelected()
	{
	}

	public virtual void ContinueFromSavedMatch()
	{
	}

	public virtual void SortPointsTable()
	{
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
