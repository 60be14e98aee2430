/*
 * Drives the squad screen that shows both selected teams, their flags, and each player's name and
 * role, and lets the user open player or team editors. The screen is shown and hidden by moving it
 * between CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS, and it reads and writes the shared CONTROLLER
 * team data. The continue path runs ValidateTeam, which checks captain, keeper and bowler counts
 * for both sides. It then starts the ShowError coroutine, which either pops an error message or,
 * for id 0, prepares match settings, saves bar-chart overs and loads the game scene.
 */
using UnityEngine;
using System.Collections;

public class SquadPage : AbstractPage {

	/// <summary>
	/// Set in Awake so other pages can reach this screen.
	/// </summary>
	public static SquadPage instance = null;
	public UIStateToggleBtn MyTeamBG;
	public UIStateToggleBtn MyOppBG;
	public SpriteText MyTeamName;
	public SpriteText OppTeamName;
	public UIStateToggleBtn MyTeamFlag;
	public UIStateToggleBtn OppTeamFlag;

	public SpriteText InstrText;
	public UIButton[] MenuBtns;
	public SpriteText[] MyTeam;
	public SpriteText[] OppTeam;
	public UIButton[] MyTeamBtns;
	public UIButton[] OppTeamBtns;
	public UIStateToggleBtn[] MyTeamProp;
	public UIStateToggleBtn[] OppTeamProp;
	/// <summary>
	/// Both key flags are true only while the page is shown: ShowMe sets them and HideMe clears
	/// them.
	/// </summary>
	public bool BackKeyEnable = false;
	public bool ContinueKeyEnable = false;
	/// <summary>
	/// Time of the last colour flip of InstrText, compared against Time.time in BlinkActionReplay.
	/// </summary>
	private float timeOutTextBlinkTime;
	private int blinkStatus;
	/// <summary>
	/// Gates the blinking. ShowMe sets it only outside the "facebook" store, so in that store the
	/// text never blinks.
	/// </summary>
	private bool canUpdate;


	protected override void Awake()
	{
		instance = this;
		// The page starts off screen and waits for another page to call ShowMe.
		HideMe();
	}

	public override void addEventListener()
	{
		// Each button's Data holds its index, which MenuSelected reads: 0 is the back action and 1
		// is the continue action.
		for(int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}

		// The loop is sized by MyTeamBtns, so OppTeamBtns, MyTeamProp and OppTeamProp must each
		// have at least as many elements.
		for(int i =0; i<MyTeamBtns.Length; i++)
		{
			MyTeamBtns[i].Data = i;
			MyTeamBtns[i].SetValueChangedDelegate(EditMyTeam);
			OppTeamBtns[i].Data = i;
			OppTeamBtns[i].SetValueChangedDelegate(EditOppTeam);
			// Role icons only display state and are not clickable.
			MyTeamProp[i].controlIsEnabled = false;
			OppTeamProp[i].controlIsEnabled = false;

			if(CONTROLLER.STORE == "facebook")
				MyTeamBtns[i].controlIsEnabled = false;
			
			if(CONTROLLER.STORE == "facebook")
				OppTeamBtns[i].controlIsEnabled = false;
		}

		// Both banners use one handler, which tells the teams apart by the Data that SetSquadPage
		// puts in each banner.
		MyTeamBG.SetValueChangedDelegate(ChangeTeamName);
		MyOppBG.SetValueChangedDelegate(ChangeTeamName);
		MyTeamFlag.controlIsEnabled = false;
		OppTeamFlag.controlIsEnabled = false;
	}

	public override void ShowMe()
	{
		if(!(CONTROLLER.STORE == "facebook"))
		{
			canUpdate = true;
			timeOutTextBlinkTime = Time.time;
			blinkStatus = 0;
			InstrText.gameObject.renderer.material.color = new Color(1,1,1,1);
		}
		// SetSquadPage fills the page before it moves into view.
		SetSquadPage();
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		ContinueKeyEnable = true;
		BackKeyEnable = true;
	}
	public override void HideMe()
	{
		ContinueKeyEnable = false;
		BackKeyEnable = false;
		canUpdate = false;
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	void SetSquadPage()
	{
		// The banner's Data carries the team index, which ChangeTeamName passes on to the team
		// editor.
		MyTeamBG.Data   = CONTROLLER.myTeamIndex;
		MyOppBG.Data    = CONTROLLER.opponentTeamIndex;

		if(InstrText != null)
		{
			if(CONTROLLER.STORE != "facebook")
			{
				if(CONTROLLER.gameMode!="WCC")
					InstrText.Text   = "Tap on team and player name to edit.";
				else
					InstrText.Text   = "Tap on player name to edit.";			
			}
		    else
				InstrText.Text = string.Empty;
		}

		MyTeamName.Text  = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		OppTeamName.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();


		// Flag toggle states are named "State " plus the team index; for example, index 3 selects
		// "State 3".
		string controlState = null;
		controlState = "State " + CONTROLLER.myTeamIndex;
		MyTeamFlag.SetToggleState(controlState);
		controlState = "State " + CONTROLLER.opponentTeamIndex;
		OppTeamFlag.SetToggleState(controlState);

		// In "WPL" and "FCL" modes, the flag shows a state named after the mode, replacing the
		// per-team state set above. Names are squeezed to half width on the X axis.
		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode=="FCL")
		{
			MyTeamFlag.SetToggleState(CONTROLLER.gameMode);
			OppTeamFlag.SetToggleState(CONTROLLER.gameMode);
			MyTeamName.gameObject.transform.localScale = new Vector3(0.5f,1,1);
			OppTeamName.gameObject.transform.localScale = new Vector3(0.5f,1,1);
		}
		else
		{
			MyTeamName.gameObject.transform.localScale = Vector3.one;
			OppTeamName.gameObject.transform.localScale = Vector3.one;
		}

		// In the "facebook" store, the flags are set again from the logo indexes. "WCC" uses the
		// "State " prefix, and the other modes use "Custom ".
		if(CONTROLLER.STORE == "facebook")
		{
			if(CONTROLLER.gameMode == "WCC")
				controlState = "State " + CONTROLLER.fbMyTeamLogo;
			else
				controlState = "Custom " + CONTROLLER.fbMyTeamLogo;

			MyTeamFlag.SetToggleState(controlState);

			if(CONTROLLER.gameMode == "WCC")
				controlState = "State " + CONTROLLER.fbOppTeamLogo;
			else
				controlState = "Custom " + CONTROLLER.fbOppTeamLogo;

			OppTeamFlag.SetToggleState(controlState);
		}

		// The loop is driven by MyTeam's length, so both teams' PlayerList and OppTeam need at
		// least that many entries.
		for(int x =0; x<MyTeam.Length; x++)
		{
			string temp = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[x].PlayerName;
			// Names longer than 12 characters are cut to their first 10, and the shared data is
			// changed too. A 13-character name keeps 10 characters, while a 12-character name is
			// kept whole.
			if(temp.Length > 12)
			{
				temp = temp.Substring(0,10);
				CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[x].PlayerName = temp;
			}
			temp = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[x].PlayerName;
			if(temp.Length > 12)
			{
				temp = temp.Substring(0,10);
				CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[x].PlayerName = temp;
			}
			
			MyTeam[x].Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[x].PlayerName.ToUpper();
			OppTeam[x].Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[x].PlayerName.ToUpper();

			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[x].isCaptain)
				MyTeam[x].Text += " (C)";
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[x].isCaptain)
				OppTeam[x].Text += " (C)";

			// Slots 0 to 6 that have a bowling rank show as "Allround", and later slots with a
			// rank show as "Bowl". Any slot without a rank shows "Bat".
			if(x <= 6)
			{
				if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[x].BowlerList.bowlingRank != string.Empty)
					MyTeamProp[x].SetToggleState("Allround");
				else
					MyTeamProp[x].SetToggleState("Bat");

				if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[x].BowlerList.bowlingRank != string.Empty)
					OppTeamProp[x].SetToggleState("Allround");
				else
					OppTeamProp[x].SetToggleState("Bat");
			}
			else
			{
				if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[x].BowlerList.bowlingRank != string.Empty)
					MyTeamProp[x].SetToggleState("Bowl");
				else
					MyTeamProp[x].SetToggleState("Bat");

				if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[x].BowlerList.bowlingRank != string.Empty)
					OppTeamProp[x].SetToggleState("Bowl");
				else
					OppTeamProp[x].SetToggleState("Bat");
			}

			// The keeper check runs last, so "Keeper" overrides whatever role icon was set above.
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[x].isKeeper)
				MyTeamProp[x].SetToggleState("Keeper");
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[x].isKeeper)
				OppTeamProp[x].SetToggleState("Keeper");
		}
	}

	public override void MenuSelected(IUIObject Control)
	{
		UIButton tempBtn = Control as UIButton;
		// Data was set to the button index in addEventListener, so 0 means back and 1 means
		// continue.
		if (tempBtn.Data != null)
		{
			if (tempBtn.Data.Equals(0))
			{
				HideMe();
				GameObject pageGO = null;
				GameObject nextPageGameObject = null;

				// The back target depends on faceBookGameMode: 1 loads the settings prefab, 2
				// loads the mouse controls prefab, and any other value returns to TossPage.
				if (CONTROLLER.faceBookGameMode == 1)
				{
					pageGO = Resources.Load("Prefabs/11_Settings") as GameObject;
					nextPageGameObject = (GameObject)Instantiate(pageGO);
					nextPageGameObject.name = "11_Settings";
					
					nextPageGameObject.transform.localPosition = new Vector3(0, 0, 1);
				}
				else if (CONTROLLER.faceBookGameMode == 2)
				{
					pageGO = Resources.Load("Prefabs/13_MouseControls") as GameObject;
					nextPageGameObject = (GameObject)Instantiate(pageGO);
					nextPageGameObject.name = "13_Controls";
					
					nextPageGameObject.transform.localPosition = new Vector3(0, 0, 1);
				}
				else
					TossPage.instance.ShowMe();
			}
			else if (tempBtn.Data.Equals(1))
			{
				ValidateTeam();
			}
		}
	}

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure, and each failure shows its own
	/// ShowError id. The order is: your captain (1, 2), opponent captain (3, 4), your keeper (5,
	/// 6), opponent keeper (7, 8), your bowlers (9) and opponent bowlers (10). Passing every check
	/// calls ShowError(0), which starts the match.
	/// </summary>
	void ValidateTeam()
	{
		int i = 0;
		int index = 0;
		int count = 0;
		for(i=0; i<MyTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isCaptain)
			{
				index = i;
				count ++;
				// A second captain stops the scan at once, and CaptainIndex is left unchanged.
				if(count >=2) {
						StartCoroutine(ShowError(1));
						return;
				}
			}
		}
		if(count == 0)
			StartCoroutine(ShowError(2));
		else
		{
			// Exactly one captain was found, so its slot is stored as the team's captain.
			CONTROLLER.TeamList[CONTROLLER.myTeamIndex].CaptainIndex = index;
			count = 0;
			for(i = 0; i<OppTeam.Length; i++)
			{
				if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isCaptain)
				{
					index = i;
					count ++;
					if(count >=2) {
						StartCoroutine(ShowError(3));
						return;
					}
				}
			}
			if(count == 0)
				StartCoroutine(ShowError(4));
			else
			{
				CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].CaptainIndex = index;
				int keeperIndex = 0;
				count = 0;
				
				for(i=0; i<MyTeam.Length; i++)
				{
					if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isKeeper)
					{
						keeperIndex = i;
						count ++;
						if(count >=2) {
							StartCoroutine(ShowError(5));
							return;
						}
					}
				}
				if(count == 0)
					StartCoroutine(ShowError(6));
				else
				{
					CONTROLLER.TeamList[CONTROLLER.myTeamIndex].KeeperIndex = keeperIndex;
					count = 0;
					for(i = 0; i<OppTeam.Length; i++)
					{
						if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isKeeper)
						{
							keeperIndex = i;
							count ++;
							if(count >=2) {
								StartCoroutine(ShowError(7));
								return;
							}
						}
					}
					if(count == 0)
						StartCoroutine(ShowError(8));
					else
					{
						CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].KeeperIndex = keeperIndex;
						// Players with a non-empty bowlingRank are numbered 1, 2, 3 and so on in
						// list order as bowlingOrder. For example, bowlers in slots 4, 7 and 9 get
						// orders 1, 2 and 3. These writes happen even when the count then fails
						// the range check.
						int bowlerCount = 0;
						
						//for your team
						for(i=0; i<MyTeam.Length; i++)
						{
							if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
							{
								bowlerCount ++;
								CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingOrder = bowlerCount;
							}
						}
						
						// The check needs 5 to 8 bowlers inclusive, so 4 or 9 bowlers is rejected.
						if(bowlerCount < 5 || bowlerCount > 8)
							StartCoroutine(ShowError(9));
						else
						{
							bowlerCount = 0;
							for(i = 0; i<OppTeam.Length; i++)
							{
								if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
								{
									bowlerCount ++;
									CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingOrder = bowlerCount;
								}
							}
							if(bowlerCount < 5 || bowlerCount > 8)
								StartCoroutine(ShowError(10));
							else
								StartCoroutine(ShowError(0));
						}
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Runs as a coroutine because the success path waits briefly between loading steps. An id
	/// above 0 shows the matching message in an ErrorPopup, and an id of 0 starts the match.
	/// </summary>
	IEnumerator ShowError(int id)
	{
		GameObject prefabGO = null;
		GameObject tempGO   = null;

		if(id > 0)
		{
			string msg = null;
			prefabGO = (GameObject)Resources.Load("Prefabs/ErrorPopup");
			tempGO = (GameObject)Instantiate(prefabGO);
			tempGO.name = "ErrorPopup";
			tempGO.transform.localPosition = new Vector3(0,0,1);
			ErrorMsg _errorMsg = tempGO.GetComponent("ErrorMsg") as ErrorMsg;
			// An id outside 1 to 10 leaves msg null when it reaches DisplayError.
			if(_errorMsg != null)
			{
				if(id == 1)
					msg = "There should be only one captain in your team";
				else if(id == 2)
					msg = "Please choose your team captain";
				else if(id == 3)
					msg = "There should be only one captain in opponent team";
				else if(id == 4)
					msg = "Please choose opponenet team captain";
				else if(id == 5)
					msg = "There should be only one wicket keeper in your team";
				else if(id == 6)
					msg = "Please choose your team wicket keeper";
				else if(id == 7)
					msg = "There should be only one wicket keeper in opponent team";
				else if(id == 8)
					msg = "Please choose opponent team wicket keeper";
				else if(id == 9)
					msg = "There should be minimum 5 and maximum 8 bowlers in your team";
				else if(id == 10)
					msg = "There should be minimum 5 and maximum 8 bowlers in opponent team";

				_errorMsg.DisplayError(msg);
			}
		}
		else
		{
			// Set teams as per teamindex
			if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode=="FCL")
			{
				if(CONTROLLER.PlayModeSelected == 1)
					CONTROLLER.TournamentStart = true;

				// The batting and bowling team indexes come from which tournament slot, A or B,
				// holds your team and from meFirstBatting. For example, if your team is B and
				// meFirstBatting is 1, then B bats and A bowls.
				if(CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex)
				{
					if(CONTROLLER.meFirstBatting == 1)
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
					}
					else
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
					}
				}
				else if(CONTROLLER.WPLTeamIndexB == CONTROLLER.myTeamIndex)
				{
					if(CONTROLLER.meFirstBatting == 1)
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
					}
					else
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
					}
				}
			}


			if(CONTROLLER.gameMode == "WCC")
			{
				// In "WCC", a match is marked as good only when both teams' ranks are 8 or lower.
				// int.Parse throws if a rank string is not numeric.
				int myTeamRank = int.Parse(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].rank);
				int oppTeamRank = int.Parse(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].rank);
				if(myTeamRank <= 8 && oppTeamRank <=8)
				    CONTROLLER.GoodMatch = true;
				else
					CONTROLLER.GoodMatch = false;
			}

			LandingPage.instance.unLoadGround();
			

			prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
			tempGO = Instantiate(prefabGO) as GameObject;
			tempGO.name = "23_LoadingPage";
			tempGO.transform.localPosition = new Vector3(0,0,1);

			// The loading text reflects whether team data was edited and needs saving.
			if(CONTROLLER.TeamEdited)
				tempGO.SendMessage("UpdateText", "saving details...");
			else
				tempGO.SendMessage("UpdateText", "Building ground...");

			// Refreshing the page shows any names that were cut short, and then the bar-chart
			// overs are picked and saved.
			SetSquadPage();
			setBarChartDisplayOvers();

			// Waiting 0.2 seconds gives the loading page a chance to draw before the save and the
			// scene load.
			yield return new WaitForSeconds(.2f);

			
			// Team data is saved only when it was edited.
			if(CONTROLLER.TeamEdited)
			{
				//save team details
				SavePlayerPrefs.SetTeamList();
			}
			tempGO.SendMessage("UpdateText", "Loading game assets...");

			GameObject LoadSceneGO = null;
			// Creating the LoadScene prefab is the last step of starting the match.
			prefabGO = Resources.Load("Prefabs/LoadScene") as GameObject;
			LoadSceneGO = (GameObject)Instantiate(prefabGO);
			LoadSceneGO.name = "LoadScene";
		}
	}

	/// <summary>
	/// Picks the overs where the bar chart will appear for the selected match length and saves them
	/// under a per-mode key as "a|b|c". For overs values not listed below, the array keeps its
	/// previous values, and those are the ones saved.
	/// </summary>
	private void setBarChartDisplayOvers()
	{
		string key = saveBarChartOvers();
		// Any stored value under the same key is removed before the new one is written.
		if( PlayerPrefs.HasKey( key ) )
			PlayerPrefs.DeleteKey( key );
		if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 5)
		{
			CONTROLLER.barChartDisplayOver[0] = 4;
			CONTROLLER.barChartDisplayOver[1] = 0;
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 10)
		{
			// Unity's integer Random.Range excludes its maximum, so Range(3,6) gives 3, 4 or 5.
			// The loop rejects 5, leaving 3 or 4. The other branches follow the same pattern; for
			// example, 20 overs picks 4 to 11 without 8, then 15 to 19.
			CONTROLLER.barChartDisplayOver[0] = Random.Range(3,6);
			while(CONTROLLER.barChartDisplayOver[0] == 5)
				CONTROLLER.barChartDisplayOver[0] = Random.Range(3,6);
			CONTROLLER.barChartDisplayOver[1] = Random.Range(8,10);
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 15)
		{
			CONTROLLER.barChartDisplayOver[0] = Random.Range(4,10);
			while(CONTROLLER.barChartDisplayOver[0] == 7)
				CONTROLLER.barChartDisplayOver[0] = Random.Range(4,10);
			CONTROLLER.barChartDisplayOver[1] = Random.Range(12,15);
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 20)
		{
			CONTROLLER.barChartDisplayOver[0] = Random.Range(4,12);
			while(CONTROLLER.barChartDisplayOver[0] == 8)
				CONTROLLER.barChartDisplayOver[0] = Random.Range(4,12);
			CONTROLLER.barChartDisplayOver[1] = Random.Range(15,20);
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 25)
		{
			CONTROLLER.barChartDisplayOver[0] = Random.Range(4,11);
			while(CONTROLLER.barChartDisplayOver[0] == 9)
				CONTROLLER.barChartDisplayOver[0] = Random.Range(4,11);
			
			CONTROLLER.barChartDisplayOver[1] = Random.Range(14,19);
			// The 25-over and 30-over branches also fill a third slot, with 22 to 24 and 27 to 29
			// respectively. Shorter matches set the third slot to 0.
			CONTROLLER.barChartDisplayOver[2] = Random.Range(22,25);
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 30)
		{
			CONTROLLER.barChartDisplayOver[0] = Random.Range(5,14);
			while(CONTROLLER.barChartDisplayOver[0] == 10)
				CONTROLLER.barChartDisplayOver[0] = Random.Range(5,14);
			
			CONTROLLER.barChartDisplayOver[1] = Random.Range(19,25);
			CONTROLLER.barChartDisplayOver[2] = Random.Range(27,30);
		}
		string chartOvers = CONTROLLER.barChartDisplayOver[0] + "|" + CONTROLLER.barChartDisplayOver[1] + "|" + CONTROLLER.barChartDisplayOver[2];
		PlayerPrefs.SetString(key,chartOvers);
	}

	/// <summary>
	/// Builds the PlayerPrefs key from the game mode and play mode. For example, "WCC" with
	/// PlayModeSelected 0 gives "WCC-Quick-BC". Play mode 2 with a non-zero PrefabCallingType drops
	/// the mode name and gives "CH-" plus the match id plus "-BC". Any other play mode gives just
	/// the mode name plus "-BC".
	/// </summary>
	private string saveBarChartOvers()
	{
		string key = string.Empty;
		key = CONTROLLER.gameMode;
		if(CONTROLLER.PlayModeSelected == 0)
			key += "-Quick";
		else if(CONTROLLER.PlayModeSelected == 1)
			key += "-Tournament";
		else if(CONTROLLER.PlayModeSelected == 2)
		{
			if(CONTROLLER.PrefabCallingType==0)
				key+="-CH-"+ CONTROLLER.ChallengeMyUid;
			else
				key = "CH-" + CONTROLLER.ChallengeCurrentMatchid;
		}
		key += "-BC";
		return key;
	}

	public override void EditMyTeam(IUIObject Control)
	{
		UIButton tempBtn = Control as UIButton;
		if (tempBtn != null)
		{
			CONTROLLER.EditTeamIndex = CONTROLLER.myTeamIndex;
			// The button's Data holds its player slot, which was set in addEventListener.
			CONTROLLER.EditPlayerIndex = (int)tempBtn.Data;
			HideMe();
			// The page hides itself before EditPlayer opens, so the editor has to bring this page
			// back.
			EditPlayer.instance.EditPlayerInfo();
		}
	}

	public override void EditOppTeam(IUIObject Control)
	{
		UIButton tempBtn = Control as UIButton;
		if (tempBtn != null)
		{
			CONTROLLER.EditTeamIndex = CONTROLLER.opponentTeamIndex;
			CONTROLLER.EditPlayerIndex = (int)tempBtn.Data;
			HideMe();
			EditPlayer.instance.EditPlayerInfo();
		}
	}

	public override void ChangeTeamName(IUIObject Control)
	{
		UIStateToggleBtn tempBtn = Control as UIStateToggleBtn;
		// Team renaming is available only outside the "facebook" store and outside "WCC" mode.
		if(CONTROLLER.STORE != "facebook"  &&  CONTROLLER.gameMode!="WCC" && tempBtn != null)
		{
			CONTROLLER.EditTeamIndex = (int)tempBtn.Data;
			HideMe();
			EditTeam.instance.EditTeamInfo();
		}

	}

	protected override void Update()
	{
		BlinkActionReplay();

	}

	public override void BlinkActionReplay()
	{
		// Every half second while canUpdate is true, the instruction text toggles between red and
		// white.
		if((timeOutTextBlinkTime+.5f < Time.time)&&(canUpdate))
		{
			timeOutTextBlinkTime = Time.time;
			if(blinkStatus == 0)
			{
				InstrText.gameObject.renderer.material.color = new Color(1,0,0,1);
				blinkStatus = 1;
			}
			else
			{
				blinkStatus = 0;
				InstrText.gameObject.renderer.material.color = new Color(1,1,1,1);
			}
		}

	}

	/// <summary>
	/// The key shortcuts send MenuSelected the same button objects that a tap would: index 1 is
	/// continue and index 0 is back.
	/// </summary>
	public override void KeySSelected()
	{
		MenuSelected(MenuBtns[1]);
	}

	public override void BackKeySelected()
	{
		MenuSelected(MenuBtns[0]);
	}
}
