/*
 * Result screen shared by the won, tied and lost challenge prefabs. Start derives the result from
 * the clone's object name, shows difficulty stars and the opponent's name and picture, and then
 * reports the result. Only PrefabCallingType 1 reports to the server. That mode reloads the
 * MainMenu scene for navigation. Otherwise the screen destroys itself and shows another screen
 * already in the scene.
 */
using System;
using System.Collections;
using UnityEngine;

	[Serializable]
	public class WonChallengeScript : MonoBehaviour {
		[NonSerialized]
		public static WonChallengeScript instance;

		public UIStateToggleBtn Stars;

		public UIButton menuBtn;

		public UIButton challengeAgainBtn;

		public UIButton BuddyBtn;

		public SpriteText BuddyTxt;

		public SpriteText ChosenOpponent;

		public GameObject ChosenOpponentpic;

		GameObject prefabGO;

		GameObject tempGO;

		public void Awake() {
			instance = this;
			// With calling type 1 the screen starts parked at HIDEPOS and appears only when showMe
			// is called.
			if (CONTROLLER.PrefabCallingType == 1) {
				hideMe();
			}
		}

		public void Start() {
			addEventListner();
			PrintStars();
			if (CONTROLLER.ChOpponentIsMyBuddy == 0) {
				BuddyTxt.Text = "Set as Buddy";
			}
			else {
				BuddyTxt.Text = "Remove as Buddy";
			}
			ChosenOpponent.Text = CONTROLLER.RandomOppUsername;
			StartCoroutine(LoadfacebookImages());
			// An object with any other name leaves CONTROLLER.challengeStatus unchanged.
			if (this.gameObject.name == "WonChallengeScreen(Clone)") {
				CONTROLLER.challengeStatus = "won";
			}
			else if (this.gameObject.name == "TiedChallengeScreen(Clone)") {
				CONTROLLER.challengeStatus = "tied";
			}
			else if (this.gameObject.name == "LostChallengeScreen(Clone)") {
				CONTROLLER.challengeStatus = "lost";
			}
			// Must follow the name checks above, because it reads the status they set.
			sendDataToPHP();
		}

		public virtual void addEventListner() {
			menuBtn.SetValueChangedDelegate(control => gotoMainMenu());
			challengeAgainBtn.SetValueChangedDelegate(control => challengeAgain());
			BuddyBtn.SetValueChangedDelegate(BuddyBtnClicked);
		}

		public virtual void sendDataToPHP() {
			// Statuses other than won, tied or lost send nothing.
			if (CONTROLLER.PrefabCallingType == 1) {
				if (CONTROLLER.challengeStatus == "won") {
					StartCoroutine(PHPChallengeIntegrator.instance.ChallengeResult("won"));
				}
				else if (CONTROLLER.challengeStatus == "tied") {
					StartCoroutine(PHPChallengeIntegrator.instance.ChallengeResult("tied"));
				}
				else if (CONTROLLER.challengeStatus == "lost") {
					StartCoroutine(PHPChallengeIntegrator.instance.ChallengeResult("lost"));
				}
			}
		}

		public virtual void challengeAgain() {
			if (CONTROLLER.PrefabCallingType == 1) {
				// Records NewGame in CONTROLLER.CurrentMenu before reloading MainMenu.
				CONTROLLER.CurrentMenu = "NewGame";
				Application.LoadLevel("MainMenu");
			}
			else {
				Destroy(this.gameObject);
				NewChallengeScreen.instance.ShowMe();
			}
		}

		/// <summary>
		/// Hard maps to toggle state 2, medium to 1, and any other value to 0. The collider is then
		/// removed so clicks cannot change the displayed state.
		/// </summary>
		public virtual void PrintStars() {
			if (CONTROLLER.difficultyMode == "hard") {
				Stars.SetToggleState(2);
			}
			else if (CONTROLLER.difficultyMode == "medium") {
				Stars.SetToggleState(1);
			}
			else {
				Stars.SetToggleState(0);
			}
			BoxCollider bc = (BoxCollider)Stars.GetComponent(typeof(BoxCollider));
			if (bc != null) {
				Destroy(bc);
			}
		}

		void gotoMainMenu() {
			if (CONTROLLER.PrefabCallingType == 1) {
				// Spawns the preload prefab, then reloads MainMenu with CurrentMenu set to
				// ChallengeHome. The other branch restores the challenge screen with layout 2 and
				// destroys this one.
				prefabGO = (GameObject)Resources.Load("Prefabs/19_Preload");
				tempGO = (GameObject)UnityEngine.Object.Instantiate(prefabGO);
				tempGO.name = "19_Preload";
				tempGO.transform.localPosition = new Vector3(0, 0, 0.5f);
				CONTROLLER.CurrentMenu = "ChallengeHome";
				Application.LoadLevel("MainMenu");
			}
			else {
				ChallengeScreenScript.instance.ResetSizeandPosition();
				ChallengeScreenScript.instance.SetSizeandPosition(2);
				ChallengeScreenScript.instance.ShowMe();
				Destroy(this.gameObject);
			}
		}

		public virtual void BuddyBtnClicked(IUIObject Control) {
			if (CONTROLLER.ChOpponentIsMyBuddy == 0) {
				// Setting a buddy hides the button first, so a second press cannot start another
				// request.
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

		IEnumerator LoadfacebookImages() {
			// Placeholder holder texture; it is replaced by the downloaded image, or DefaultFbpic
			// is used when the URL is empty or the download reports an error.
			Texture2D RandomOppFbpic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);
			if (CONTROLLER.RandomOppFbpic != null && CONTROLLER.RandomOppFbpic != string.Empty) {
				WWW www = null;
				www = new WWW(CONTROLLER.RandomOppFbpic);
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

		public virtual void showMe() {
			this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
			// Vector3 is a struct, so z is changed on a copy and written back to force depth 2
			// over SHOWPOS.
			Vector3 tv3 = this.gameObject.transform.localPosition;
			tv3.z = 2;
			this.gameObject.transform.localPosition = tv3;
		}

		public virtual void hideMe() {
			this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		}
	}
