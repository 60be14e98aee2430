// The account settings page: main menu button 12 opens it in the main menu's place;
// it changes the challenge user name and password (savechanges) and the profile picture (PromptForPhoto, uploadimage).
using UnityEngine;

public class AccountSettings : MonoBehaviour
{
	public static AccountSettings instance;
	public bool BackKeyEnable;
	public UITextField UserNameText;
	public UITextField OldPasswordText;
	public UITextField NewPasswordText;
	public UIButton SaveBtn;
	public UIButton PhotoBtn;
	public UIButton BackBtn;
	public GameObject ProfilePic;

	protected virtual void Awake()
	{
		instance = this;
		transform.localPosition = CONTROLLER.HIDEPOS;
		SaveBtn.SetValueChangedDelegate(delegate(IUIObject obj) { SaveChanges(); });
		PhotoBtn.SetValueChangedDelegate(delegate(IUIObject obj) { PHPChallengeIntegrator.instance.PromptForPhoto(); });
		BackBtn.SetValueChangedDelegate(delegate(IUIObject obj) { BackKeySelected(); });
	}

	public virtual void ShowMe()
	{
		UserNameText.Text = CONTROLLER.ChallengeLoginData.UserName;
		OldPasswordText.Text = NewPasswordText.Text = string.Empty;
		LoadProfileImage();
		MainMenu.instance.HideMe();
		transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	public virtual void BackKeySelected()
	{
		BackKeyEnable = false;
		transform.localPosition = CONTROLLER.HIDEPOS;
		MainMenu.instance.ShowMe();
	}

	public virtual void LoadProfileImage()
	{
		ProfilePic.renderer.material.mainTexture = CONTROLLER.MyProfileImage;
	}

	// A new password needs the old one.
	private void SaveChanges()
	{
		BackKeyEnable = false;
		StartCoroutine(PHPChallengeIntegrator.instance.SaveChanges(UserNameText.Text, OldPasswordText.Text, NewPasswordText.Text));
	}

	/// <summary>The server's answer to savechanges: 1 saved, 2 the old password is wrong.</summary>
	public virtual void ResponseFromPHP(int status)
	{
		if (status == 1)
		{
			CONTROLLER.ChallengeLoginData.UserName = UserNameText.Text;
			PlayerPrefs.SetString("UserName", UserNameText.Text);
			ShowError("Your changes are saved");
		}
		else
			ShowError("The old password is wrong");
	}

	public virtual void ShowError(string error)
	{
		GameObject popup = (GameObject)Instantiate(Resources.Load("Prefabs/ErrorPopup"));
		popup.name = "ErrorPopup";
		popup.transform.localPosition = new Vector3(0, 0, 0.5f);
		((ErrorMsg)popup.GetComponent("ErrorMsg")).DisplayError(error);
		BackKeyEnable = true;
	}

	/// <summary>The picture is on the server: its address is kept for the next start.</summary>
	public virtual void imageUploaded()
	{
		PlayerPrefs.SetString("PicPath", CONTROLLER.ChallengeMyPic);
		BackKeyEnable = true;
	}
}
