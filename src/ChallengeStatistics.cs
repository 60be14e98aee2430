// The challenge statistics page: ChallengeHome's leaderboard button opens it;
// it shows the player's finished challenges counted (statistics).
using UnityEngine;

public class ChallengeStatistics : MonoBehaviour
{
	public static ChallengeStatistics instance;
	public bool BackKeyEnable;
	public SpriteText PlayedText;
	public SpriteText WonText;
	public SpriteText LostText;
	public SpriteText TiedText;
	public UIButton BackBtn;

	protected virtual void Awake()
	{
		instance = this;
		transform.localPosition = CONTROLLER.HIDEPOS;
		BackBtn.SetValueChangedDelegate(delegate(IUIObject obj) { BackKeySelected(); });
	}

	/// <summary>Shown at once; the figures follow when the server answers.</summary>
	public virtual void ShowMe()
	{
		PlayedText.Text = WonText.Text = LostText.Text = TiedText.Text = string.Empty;
		transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = false;
		StartCoroutine(PHPChallengeIntegrator.instance.Statistics());
	}

	public virtual void FormatStatisticsScreen()
	{
		PlayedText.Text = "PLAYED " + CONTROLLER.ChStatPlayed;
		WonText.Text = "WON " + CONTROLLER.ChStatWon;
		LostText.Text = "LOST " + CONTROLLER.ChStatLost;
		TiedText.Text = "TIED " + CONTROLLER.ChStatTied;
	}

	public virtual void BackKeySelected()
	{
		BackKeyEnable = false;
		transform.localPosition = CONTROLLER.HIDEPOS;
		ChallengeHome.instance.ShowMe();
	}
}
