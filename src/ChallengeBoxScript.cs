// The challenge box: one challenge of ChallengeScreenScript's lists (your turn,
// their turn, recently played), from the prefab its ChallengeBox field names.
using UnityEngine;

public class ChallengeBoxScript : MonoBehaviour
{
	// The box whose delete is waiting for the server's answer.
	public static ChallengeBoxScript instance;
	public SpriteText NameText;
	public SpriteText DetailsText;
	public SpriteText ResultText;
	// Your turn: play the challenge; recently played: challenge that player again.
	public UIButton PlayBtn;
	// A finished challenge can be deleted.
	public UIButton DeleteBtn;
	public GameObject ProfilePic;
	private ChallengeData challenge;
	private int list;

	protected virtual void Awake()
	{
		PlayBtn.SetValueChangedDelegate(delegate(IUIObject obj) { PlaySelected(); });
		DeleteBtn.SetValueChangedDelegate(delegate(IUIObject obj) { DeleteSelected(); });
	}

	/// <summary>
	/// "new" for a challenge still to be played; otherwise the result ("won", "lost", "tied") is
	/// shown and the box can be deleted.
	/// </summary>
	public virtual void InitChallengeBox(string result)
	{
		ResultText.Text = result == "new" ? string.Empty : result.ToUpper();
		DeleteBtn.Hide(result == "new");
	}

	/// <summary>
	/// Fills the box from entry index of the list: 1 your turn, 2 their turn, 3 recently played.
	/// A finished challenge of the their-turn list is counted for "clear finished".
	/// </summary>
	public virtual void AssignValuestoPrefab(int listType, int index)
	{
		list = listType;
		challenge = (listType == 1 ? CONTROLLER.ChallengeYourTurnList : listType == 2 ? CONTROLLER.ChallengeTheirTurnList : CONTROLLER.RecentlyPlayedList)[index];
		NameText.Text = challenge.ChallengerName;
		DetailsText.Text = challenge.Mode + " " + challenge.Type.ToUpper() + " CHALLENGE: " + challenge.Runs + " runs in " + CONTROLLER.Overs[challenge.Overs] + " over(s)"
			+ (challenge.Result == "new" ? ", " + challenge.DaysLeft + " day(s) left" : string.Empty) + (challenge.Comment == string.Empty ? string.Empty : "\n\"" + challenge.Comment + "\"");
		PlayBtn.Hide(listType == 2);
		if (listType == 2 && challenge.Result != "new")
			ChallengeScreenScript.instance.ConcatMatchID(challenge.MatchID);
	}

	private void PlaySelected()
	{
		CONTROLLER.RandomOppUserid = challenge.ChallengerUid;
		CONTROLLER.RandomOppUsername = challenge.ChallengerName;
		CONTROLLER.RandomOppFbpic = challenge.ChallengerProfilePicture;
		CONTROLLER.ChOpponentIsMyBuddy = challenge.IsBuddy;
		if (list == 3)
		{
			ChallengeScreenScript.instance.MovetoNewChallenge();
			return;
		}
		// The challenge is played as the challenger set it up: same mode, teams, overs and
		// difficulty, the challenger's runs as the target.
		CONTROLLER.ChallengeCurrentMatchid = challenge.MatchID;
		CONTROLLER.challengeOppUserid = challenge.ChallengerUid;
		CONTROLLER.gameMode = challenge.Mode;
		CONTROLLER.meFirstBatting = challenge.Type == "batting" ? 1 : 0;
		CONTROLLER.TargetToChase = challenge.Runs;
		CONTROLLER.oversSelectedIndex = challenge.Overs;
		CONTROLLER.difficultyMode = challenge.Reward == "01" ? "easy" : challenge.Reward == "02" ? "medium" : "hard";
		CONTROLLER.myTeamIndex = challenge.ChallengerTeam;
		CONTROLLER.opponentTeamIndex = challenge.OpponentTeam;
		CONTROLLER.PrefabCallingType = 1;
		CONTROLLER.PlayModeSelected = 2;
		ChallengeScreenScript.instance.StartCoroutine(ChallengeScreenScript.instance.AcceptNewChallenge());
	}

	private void DeleteSelected()
	{
		instance = this;
		PHPChallengeIntegrator.instance.StartCoroutine(PHPChallengeIntegrator.instance.HideChallenge(challenge.MatchID));
	}

	/// <summary>The server has deleted the challenge: its box goes.</summary>
	public virtual void updateAfterDeleteChallenge()
	{
		Destroy(gameObject);
	}
}
