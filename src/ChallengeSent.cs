// The challenge-sent popup: Resources Challenge/ChallengeSent, shown in the
// Ground scene once the server has the new challenge; OK goes back to the challenge home page.
using UnityEngine;

public class ChallengeSent : MonoBehaviour
{
	public SpriteText DisplayText;
	public UIButton OkBtn;

	protected virtual void Awake()
	{
		OkBtn.SetValueChangedDelegate(delegate(IUIObject obj) { BackToChallenges(); });
	}

	public virtual void DisplayError(string message)
	{
		DisplayText.Text = message;
	}

	private void BackToChallenges()
	{
		GameObject preload = (GameObject)Instantiate(Resources.Load("Prefabs/19_Preload"));
		preload.name = "19_Preload";
		preload.transform.localPosition = new Vector3(0, 0, 0.5f);
		CONTROLLER.CurrentMenu = "ChallengeHome";
		Application.LoadLevel("MainMenu");
	}
}
