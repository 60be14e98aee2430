/*
 * Shows the summary of a challenge, either one the player is about to send
 * (CONTROLLER.PrefabCallingType 0) or one they are about to accept (any other value). Almost
 * everything it needs comes from static CONTROLLER fields: scores, overs, team indexes, the
 * opponent's name, id and picture URL. Start wires the buttons. It then fills the labels at once,
 * except in the MainMenu level, where the screen waits hidden until showMe calls assignValues.
 * Leaving never destroys the object. It is moved off-screen to CONTROLLER.HIDEPOS and shown again
 * by moving it back.
 */
using System;
using System.Collections;
using UnityEngine;

	[Serializable]
	public class SendChallengeScript : MonoBehaviour {
		[NonSerialized]
		public static SendChallengeScript instance;

		public UIButton BackBtn;

		public UIButton ContinueBtn;

		public UIButton CancelBtn;

		public UIButton SendBtn;

		public SpriteText SendChallengeText;

		public SpriteText SendChallengeMode;

		public SpriteText ConfirmSendChallengeText;

		public SpriteText YourTeamText;

		public SpriteText OpponentTeamText;

		public SpriteText Vs;

		public SpriteText AddCommentLabel;

		public UITextField AddCommentBox;

		public UIButton BuddyBtn;

		public SpriteText BuddyTxt;

		public SpriteText ChosenOpponent;

		public GameObject ChosenOpponentpic;

		/// <summary>
		/// Set true only when the accept layout is built, and cleared as soon as back or continue
		/// runs.
		/// </summary>
		public bool BackKeyEnable = false;

		public void Awake() {
			instance = this;
		}

		public void Start() {
			// Listeners are wired before the level check, so a screen parked in MainMenu already
			// responds once showMe brings it into view.
			addEventListener();
			if (Application.loadedLevelName == "MainMenu") {
				destroyMe();
			}
			else {
				assignValues();
			}
		}

		private void assignValues() {
			// Zero means the opponent is not yet a buddy; any other value offers removal.
			// Hide(false) restores a button that HideBuddyBtn may have hidden earlier.
			if (CONTROLLER.ChOpponentIsMyBuddy == 0) {
				BuddyTxt.Text = "Set as Buddy";
			}
			else {
				BuddyTxt.Text = "Remove as Buddy";
			}
			BuddyBtn.Hide(false);
			FormatSendChallengeText();
		}

		public virtual void addEventListener() {
			BackBtn.SetValueChangedDelegate(control => BackPage());
			CancelBtn.SetValueChangedDelegate(control => BackPage());
			SendBtn.SetValueChangedDelegate(control => ContinueButton());
			ContinueBtn.SetValueChangedDelegate(control => ContinueButton());
			BuddyBtn.SetValueChangedDelegate(BuddyBtnClicked);
		}

		/// <summary>
		/// Each mode moves the two buttons it does not use to (-500,-500) and disables them,
		/// leaving only the matching pair visible and clickable.
		/// </summary>
		public virtual void FormatSendChallengeText() {
			ChosenOpponent.Text = CONTROLLER.RandomOppUsername;
			StartCoroutine(LoadfacebookImages());
			if (CONTROLLER.PrefabCallingType == 0) {
				ContinueBtn.controlIsEnabled = false;
				ContinueBtn.transform.localPosition = new Vector3(-500, -500, -1f);
				BackBtn.transform.localPosition = new Vector3(-500, -500, -1f);
				BackBtn.controlIsEnabled = false;
				SetCommentBox(true);
				ConfirmSendChallengeText.Text = string.Empty;
				if (CONTROLLER.meFirstBatting == 1) {
					SendChallengeMode.Text = "BATTING CHALLENGE";
					// The score shown is the batting team's current match score, with overs looked
					// up through oversSelectedIndex in CONTROLLER.Overs.
					SendChallengeText.Text = "You have scored " + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + " over(s) against your opponent.";
				}
				else {
					SendChallengeMode.Text = "BOWLING CHALLENGE";
					SendChallengeText.Text = "You have restricted your opponent to " + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + " over(s)";
				}
				Vs.gameObject.renderer.enabled = false;
				YourTeamText.Text = string.Empty;
				OpponentTeamText.Text = string.Empty;
			}
			else {
				SendBtn.transform.localPosition = new Vector3(-500, -500, -1f);
				SendBtn.controlIsEnabled = false;
				CancelBtn.transform.localPosition = new Vector3(-500, -500, -1f);
				CancelBtn.controlIsEnabled = false;
				SetCommentBox(false);
				ConfirmSendChallengeText.Text = "Continue to this Challenge ?";
				if (CONTROLLER.meFirstBatting == 1) {
					SendChallengeMode.Text = "BATTING CHALLENGE";
					// The target is shown plus one, since reaching it only ties; for example
					// TargetToChase 120 reads "You need to score 121 runs".
					SendChallengeText.Text = "You need to score " + (CONTROLLER.TargetToChase + 1) + " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + " over(s) to win this challenge";
				}
				else {
					SendChallengeMode.Text = "BOWLING CHALLENGE";
					// A zero target gets its own wording rather than asking to restrict the
					// opponent to less than 0 runs.
					if (CONTROLLER.TargetToChase == 0) {
						SendChallengeText.Text = "You have scored " + CONTROLLER.TargetToChase + " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + " over(s). Try to defend this challenge";
					}
					else {
						SendChallengeText.Text = "You need to restrict your opponent to less than " + CONTROLLER.TargetToChase + " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + " over(s) to win this challenge";
					}
				}
				Vs.gameObject.renderer.enabled = true;
				// Prefixing string.Empty turns the abbreviation into a string for the label.
				YourTeamText.Text = string.Empty + CONTROLLER.TeamList[CONTROLLER.myTeamIndex].abbrevation;
				OpponentTeamText.Text = string.Empty + CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].abbrevation;
				BackKeyEnable = true;
			}
		}

		/// <summary>
		/// In send mode, back opens a confirmation popup and stays on this screen. In accept mode
		/// it restores the challenge screen with layout 1 and parks this one.
		/// </summary>
		public virtual void BackPage() {
			BackKeyEnable = false;
			if (CONTROLLER.PrefabCallingType == 0) {
				AskForConfirmation();
			}
			else {
				ChallengeScreenScript.instance.ResetSizeandPosition();
				ChallengeScreenScript.instance.SetSizeandPosition(1);
				ChallengeScreenScript.instance.ShowMe();
				destroyMe();
			}
		}

		public virtual void showMe() {
			// Runs before assignValues, which reads CONTROLLER.TeamList by index.
			LoadPlayerPrefs.instance.GetTeamList();
			assignValues();
			if (WaitTime.instance != null) {
				WaitTime.instance.HideMe();
			}
			ChallengeScreenScript.instance.HideMe();
			// Uses world position with z 2, unlike the local HIDEPOS used to hide it.
			this.gameObject.transform.position = new Vector3(0, 0, 2);
		}

		public virtual void destroyMe() {
			// Only moves the object; the instance, its listeners and BackKeyEnable remain for the
			// next showMe.
			this.gameObject.transform.position = CONTROLLER.HIDEPOS;
		}

		public virtual void ContinueButton() {
			BackKeyEnable = false;
			// Accepting posts an analytics event, spawns the preload prefab, stops MainMenu's user
			// lookup and loads the Ground level. Sending passes the typed comment and opponent id
			// to the NewChallenge coroutine.
			if (CONTROLLER.PrefabCallingType == 1) {
				if (GoogleAnalyticsBinder.instance != null) {
					GoogleAnalyticsBinder.instance.PostEvent("Ch_accepted");
				}
				GameObject prefabGO;
				prefabGO = (GameObject)Resources.Load("Prefabs/19_Preload");
				GameObject tempGO = (GameObject)UnityEngine.Object.Instantiate(prefabGO);
				tempGO.name = "19_Preload";
				tempGO.transform.localPosition = new Vector3(0, 0, 0.5f);
				if (MainMenu.instance != null) {
					MainMenu.instance.stopGettingUserDetails();
				}
				Application.LoadLevel("Ground");
			}
			else {
				StartCoroutine(PHPChallengeIntegrator.instance.NewChallenge(AddCommentBox.Text, CONTROLLER.RandomOppUserid));
			}
		}

		/// <summary>
		/// Shown places label and box near the bottom of the panel; hidden moves both to
		/// (-800,-1000).
		/// </summary>
		public virtual void SetCommentBox(bool show) {
			if (show) {
				AddCommentLabel.gameObject.transform.localPosition = new Vector3(-55, -175, -0.02f);
				AddCommentBox.gameObject.transform.localPosition = new Vector3(-40, -182, -0.02f);
			}
			else {
				AddCommentLabel.gameObject.transform.localPosition = new Vector3(-800, -1000, -0.02f);
				AddCommentBox.gameObject.transform.localPosition = new Vector3(-800, -1000, -0.02f);
			}
		}

		/// <summary>
		/// Setting a buddy hides the button first, so it cannot be pressed again while the request
		/// runs. Removing leaves the button in place.
		/// </summary>
		public virtual void BuddyBtnClicked(IUIObject Control) {
			if (CONTROLLER.ChOpponentIsMyBuddy == 0) {
				HideBuddyBtn();
				StartCoroutine(PHPChallengeIntegrator.instance.setAsMyBuddy(CONTROLLER.RandomOppUserid));
			}
			else {
				PHPChallengeIntegrator.instance.removeAsMyBuddy(CONTROLLER.RandomOppUserid);
			}
		}

		public virtual void HideBuddyBtn() {
			BuddyBtn.Hide(true);
			BuddyTxt.Text = string.Empty;
		}

		void AskForConfirmation() {
			GameObject preFabGO;
			preFabGO = Resources.Load("Prefabs/ConfirmationPopup") as GameObject;
			GameObject tempGO = (GameObject)UnityEngine.Object.Instantiate(preFabGO);
			tempGO.name = "ConfirmationPopup";
			tempGO.transform.localPosition = new Vector3(0, 0, 0.5f);
			// The popup is driven by the "confirmcancelchallenge" key; if the prefab lacks the
			// component, nothing is initialised.
			ConfirmationPopup confirmationPopupScript = tempGO.GetComponent("ConfirmationPopup") as ConfirmationPopup;
			if (confirmationPopupScript != null) {
				confirmationPopupScript.InitConfirmation("confirmcancelchallenge", string.Empty);
			}
		}

		IEnumerator LoadfacebookImages() {
			// This 4x4 texture is only a holder; LoadImageIntoTexture replaces its size and pixels
			// with the downloaded image.
			Texture2D RandomOppFbpic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);
			if (CONTROLLER.RandomOppFbpic != null && CONTROLLER.RandomOppFbpic != string.Empty) {
				WWW www = null;
				www = new WWW(CONTROLLER.RandomOppFbpic);
				// Suspends until the download finishes. A null or empty error counts as success;
				// anything else falls back to DefaultFbpic.
				yield return www;
				if (www.isDone && (www.error == null || www.error == string.Empty)) {
					www.LoadImageIntoTexture(RandomOppFbpic2D);
					ChosenOpponentpic.gameObject.renderer.material.mainTexture = RandomOppFbpic2D;
				}
				else {
					ChosenOpponentpic.gameObject.renderer.material.mainTexture = CONTROLLER.DefaultFbpic;
				}
			}
			else {
				ChosenOpponentpic.gameObject.renderer.material.mainTexture = CONTROLLER.DefaultFbpic;
				yield break;
			}
		}

		public virtual void BackKeySelected() {
			// The hardware back key follows the same path as the back button.
			BackPage();
		}
	}
