using UnityEngine;

/// <summary>
/// The preview before each over: the over, the bowler and a map of the field (FielderIcon, one icon
/// for Fielder1 to Fielder10). POWER-UP opens ChoosePowerup, FIELD (while the player's side bowls)
/// opens ManualField, PLAY starts the over.
/// </summary>
public class PreviewScreen : MonoBehaviour
{
	public static PreviewScreen instance;
	public GameObject[] FielderIcon;
	public SpriteText OverTxt;
	public SpriteText BowlerTxt;
	public UIButton PlayBtn;
	public UIButton PowerBtn;
	public UIButton FieldBtn;

	static readonly string[] battingPowers = { "astrobat", "zombie", "jokercall", "veteran" };
	// In the order of SavePlayerPrefs.SetBowlingPowerUpList.
	static readonly string[] bowlingPowers = { "super11", "googlyball", "pschyout", "ballophobia", "fireball" };

	protected virtual void Awake()
	{
		instance = this;
		PlayBtn.SetValueChangedDelegate(PlayClicked);
		PowerBtn.SetValueChangedDelegate(PowerClicked);
		FieldBtn.SetValueChangedDelegate(FieldClicked);
	}

	public virtual void ShowMe()
	{
		Player bowler = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex];
		OverTxt.Text = "OVER " + (CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls / 6 + 1) + " OF " + CONTROLLER.totalOvers + (CONTROLLER.PowerPlay ? " (POWERPLAY)" : string.Empty);
		BowlerTxt.Text = bowler.PlayerName + " (" + bowler.BowlerList.Style + ")";
		ShowButtons(true);
		PlaceFielderIcons();
		transform.localPosition = CONTROLLER.SHOWPOS;
	}

	// The map shows the field from above, a fifth of its size.
	void PlaceFielderIcons()
	{
		for (int i = 0; i < FielderIcon.Length; i++)
		{
			Vector3 position = GroundController.instance.fielder[i + 1].transform.position;
			FielderIcon[i].transform.localPosition = new Vector3(position.x, position.z, 0) * 0.2f;
		}
	}

	void PlayClicked(IUIObject control)
	{
		transform.localPosition = CONTROLLER.HIDEPOS;
		GameModel.instance.PreviewClosed();
	}

	void PowerClicked(IUIObject control)
	{
		ShowButtons(false);
		GameObject page = Instantiate(Resources.Load("Prefabs/ChoosePowerup")) as GameObject;
		page.name = "ChoosePowerup";
		page.transform.localPosition = CONTROLLER.SHOWPOS;
		// The page's close button calls CloseClicked, as its inspector would.
		page.transform.Find("CloseBtn").GetComponent<UIButton>().SetValueChangedDelegate(page.GetComponent<ChoosePowerup>().CloseClicked);
	}

	void FieldClicked(IUIObject control)
	{
		ShowButtons(false);
		Instantiate(Resources.Load("Prefabs/ManualField"));
	}

	void ShowButtons(bool show)
	{
		PlayBtn.Hide(!show);
		FieldBtn.Hide(!show || CONTROLLER.BowlingTeamIndex != CONTROLLER.myTeamIndex);
		HidePowerBtn(!show || GameModel.instance.PowerUp != string.Empty);
	}

	/// <summary>
	/// The power-up chosen for this over (ChoosePowerup's keys), or empty for none: one of those held
	/// is used up.
	/// </summary>
	public virtual void PowerChoosed(string power)
	{
		Time.timeScale = 1;
		if (power != string.Empty)
			UsePowerUp(power);
		ShowButtons(true);
	}

	void UsePowerUp(string power)
	{
		int[] used = new int[5];
		int index = System.Array.IndexOf(battingPowers, power);
		if (index >= 0)
		{
			used[index] = -1;
			if (CONTROLLER.STORE != "facebook")
				SavePlayerPrefs.SetBattingPowerUpList(used);
			else
				StartCoroutine(PHPIntegrator.instance.SendBattingPowerups(used));
		}
		else
		{
			used[System.Array.IndexOf(bowlingPowers, power)] = -1;
			if (CONTROLLER.STORE != "facebook")
				SavePlayerPrefs.SetBowlingPowerUpList(used);
			else
				StartCoroutine(PHPIntegrator.instance.SendBowlingPowerups(used));
		}
		GameModel.instance.PowerUp = power;
		Scoreboard.instance.UpdateScoreboard();
	}

	public virtual void HidePowerBtn(bool hide)
	{
		PowerBtn.Hide(hide);
	}

	public virtual void closedManualField()
	{
		ShowButtons(true);
		PlaceFielderIcons();
	}
}
