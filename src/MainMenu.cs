/*
 * Drives the main menu screen of a cricket game: it lays out the menu buttons for the current
 * platform, free or full build and game mode, shows or hides the whole menu, and routes button
 * presses to other screens or to prefabs loaded at run time. Awake hides the menu and runs the
 * first layout. ShowMe lays the buttons out again, then restores the visible, back-key and
 * achievement state, and restarts the promo icon animation. Each button's Data is set to its array
 * index by addEventListener, so MenuSelected dispatches on that index. Most global state is read
 * from and written to the static CONTROLLER class.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Static handle to the menu, assigned in Awake; if more than one MainMenu wakes, the last one
    /// to do so is the one held here.
    /// </summary>
    [NonSerialized]
    public static MainMenu instance;
    public UIStateToggleBtn Logo;
    public SpriteText TournamentTxt;
    public GameObject AchievementPop;

    public GameObject FreeVersionGO;
    public SpriteText FreeVersionTournamentTxt;
    public SpriteText FreeVersionAdText;
    public GameObject FreeVersionTextHolder;
	public UIStateToggleBtn Popup;
    public SpriteText PopupCountText;	
    /// <summary>
    /// When true, BackKeySelected acts as a press of button 2; ShowMe sets it true and HideMe sets
    /// it false.
    /// </summary>
    public bool BackKeyEnable;
    /// <summary>
    /// True only while the achievement popup is open; BackKeySelected then closes the popup through
    /// button 7.
    /// </summary>
    public bool achievementsEnabled;
    /// <summary>
    /// MenuBtns is indexed by position throughout (indices 0 to 12 are used), and addEventListener
    /// stores each index as the button's Data, so reordering the array changes both the layout
    /// targets and what each button does.
    /// </summary>
    public UIButton[] MenuBtns;
    /// <summary>
    /// Promo icons are rotated by the fade chain; ShowMoreApps reads PromoIcons[1], so the array
    /// needs at least two entries.
    /// </summary>
    public UIButton[] PromoIcons;
  
    /// <summary>
    /// 0 means the achievement popup is closed and 1 means it is open; only button 7 flips it, and
    /// ShowMe resets it to 0.
    /// </summary>
    private int AchievementStatus;
    /// <summary>
    /// Index of the promo icon currently shown or being faded; it wraps to 0 past the end of
    /// PromoIcons, and HideMe uses it to stop that icon's tween.
    /// </summary>
    private int PromoIconStatus;

    /// <summary>
    /// Runs before any ShowMe, so the menu starts hidden at CONTROLLER.HIDEPOS with the first
    /// layout already applied.
    /// </summary>
    protected void Awake()
    {

        // Resets the time scale to 1, so that any change made to it by another screen does not
        // carry over into the menu.
        Time.timeScale = 1;

        instance = this;
        HideMe();

        // Button 8 is the quit button (MenuSelected calls CONTROLLER.QuitApp for Data 8), and it
        // is hidden on the ios and web targets.
        if (CONTROLLER.TargetPlatform.Equals("ios") || CONTROLLER.TargetPlatform.Equals("web")) MenuBtns[8].Hide(true);

        // Button 2 is hidden whenever WCCBuilt is set.
        if (CONTROLLER.WCCBuilt) MenuBtns[2].Hide(true);

        // ShowMe calls AlignButtons again, so this first call only sets the layout that exists
        // while the menu is still hidden.
        this.AlignButtons();

    }

    /// <summary>
    /// Sets local x and y of menu buttons from hard-coded tables chosen by free or full build, game
    /// mode and target platform, then lets CONTROLLER.WCCBuilt override several x values. Because
    /// only the named axis is written each time, a button's other coordinates keep whatever they
    /// had before, including values set by ShowMe or AccountSettingsVisibility.
    /// </summary>
    private void AlignButtons()
    {
    
        if (CONTROLLER.isFreeVersion)
        {
            // In the free build the free-version panel is placed at z 0; in the full build at z
            // -10. Only z changes, so x and y stay as placed in the scene.
            Vector3 moveTowardsFree = FreeVersionGO.transform.localPosition;
            moveTowardsFree.z = 0;
            FreeVersionGO.transform.localPosition = moveTowardsFree;

            TournamentTxt.Text = "BUY FULL GAME";
            MenuBtns[6].Hide(true);
            MenuBtns[7].Hide(true);

            // On web and standalone the ad text is cleared and its holder is dropped to y -20.
            if (CONTROLLER.TargetPlatform.Equals("web") || CONTROLLER.TargetPlatform.Equals("standalone"))
            {
                FreeVersionAdText.Text = string.Empty;
                Vector3 moveAdTextPos = FreeVersionTextHolder.gameObject.transform.localPosition;
                moveAdTextPos.y = -20;
                FreeVersionTextHolder.gameObject.transform.localPosition = moveAdTextPos;
            }
        }
        else
        {
            Vector3 moveTowardsFree = FreeVersionGO.transform.localPosition;
            moveTowardsFree.z = -10;
            FreeVersionGO.transform.localPosition = moveTowardsFree;

            TournamentTxt.Text = "TOURNAMENT";
            MenuBtns[6].Hide(false);
            MenuBtns[7].Hide(false);
        }

        if (CONTROLLER.gameMode.Equals("FCL"))
        {
            
            MenuBtns[5].Hide(false);

            // The ios and web tables have no x for button 8 because Awake hides it on those
            // targets. In the free build buttons 6 and 7 are hidden, so only indices 2 to 5 are
            // spaced out here.
            if (CONTROLLER.TargetPlatform.Equals("ios") || CONTROLLER.TargetPlatform.Equals("web"))
            {
                
                if (CONTROLLER.isFreeVersion)
                {
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -350;
                    MenuBtns[2].transform.localPosition = newv2;
                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -220;
                    MenuBtns[3].transform.localPosition = newv21;                    
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = -120;
                    MenuBtns[4].transform.localPosition = newv22;
                    Vector3 newv214 = MenuBtns[5].transform.localPosition;
                    newv214.x = -30;
                    MenuBtns[5].transform.localPosition = newv214;                    
                }
                else
                {
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -330;
                    MenuBtns[2].transform.localPosition = newv2;
                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -180;
                    MenuBtns[3].transform.localPosition = newv21;                    
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = -70;
                    MenuBtns[4].transform.localPosition = newv22;
                    Vector3 newv213 = MenuBtns[5].transform.localPosition;
                    newv213.x = 40;
                    MenuBtns[5].transform.localPosition = newv213;
                    Vector3 newv2131 = MenuBtns[6].transform.localPosition;
                    newv2131.x = 170;
                    MenuBtns[6].transform.localPosition = newv2131;
                    Vector3 newv21311 = MenuBtns[7].transform.localPosition;
                    newv21311.x = 300;
                    MenuBtns[7].transform.localPosition = newv21311;                                                            
            	}
            }
            else
            {
                if (CONTROLLER.isFreeVersion)
                {
                    // The free build on other targets uses a single row: x values run from -350
                    // for button 2 up to 0 for button 8, and every visible button of that row gets
                    // y -185.
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -350;
                    MenuBtns[2].transform.localPosition = newv2;
                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -245;
                    MenuBtns[3].transform.localPosition = newv21;
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = -170;
                    MenuBtns[4].transform.localPosition = newv22;
                    Vector3 newv22312 = MenuBtns[5].transform.localPosition;
                    newv22312.x = -100;
                    MenuBtns[5].transform.localPosition = newv22312;
                    Vector3 newv223312 = MenuBtns[8].transform.localPosition;
                    newv223312.x = 0;
                    MenuBtns[8].transform.localPosition = newv223312;
                    Vector3 newv2234 = MenuBtns[2].transform.localPosition;
                    newv2234.y = -185;
                    MenuBtns[2].transform.localPosition = newv2234;
                    Vector3 newv21234 = MenuBtns[3].transform.localPosition;
                    newv21234.y = -185;
                    MenuBtns[3].transform.localPosition = newv21234;
                    Vector3 newv2z1234 = MenuBtns[4].transform.localPosition;
                    newv2z1234.y = -185;
                    MenuBtns[4].transform.localPosition = newv2z1234;
                    Vector3 newv211234 = MenuBtns[5].transform.localPosition;
                    newv211234.y = -185;
                    MenuBtns[5].transform.localPosition = newv211234;
                    Vector3 newv21213 = MenuBtns[6].transform.localPosition;
                    newv21213.y = -185;
                    MenuBtns[6].transform.localPosition = newv21213;
                    Vector3 newv213123 = MenuBtns[7].transform.localPosition;
                    newv213123.y = -185;
                    MenuBtns[7].transform.localPosition = newv213123;
                    Vector3 newv2z1234123 = MenuBtns[8].transform.localPosition;
                    newv2z1234123.y = -185;
                    MenuBtns[8].transform.localPosition = newv2z1234123;
                    // Buttons 11 and 12 are given a second row at y -290, while their x is left as
                    // it was. If ShowMe has already parked them at x 1500 (challenge off), they
                    // stay at x 1500.
                    Vector3 newv211234123 = MenuBtns[11].transform.localPosition;
                    newv211234123.y = -290;
                    MenuBtns[11].transform.localPosition = newv211234123;
                    Vector3 newv21212311 = MenuBtns[12].transform.localPosition;
                    newv21212311.y = -290;
                    MenuBtns[12].transform.localPosition = newv21212311;


                }
                else
                {                    
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -330;
                    MenuBtns[2].transform.localPosition = newv2;
                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -200;
                    MenuBtns[3].transform.localPosition = newv21;
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = -95;
                    MenuBtns[4].transform.localPosition = newv22;
                    Vector3 newv213 = MenuBtns[5].transform.localPosition;
                    newv213.x = 0;
                    MenuBtns[5].transform.localPosition = newv213;
                    Vector3 newv2133 = MenuBtns[6].transform.localPosition;
                    newv2133.x = 110;
                    MenuBtns[6].transform.localPosition = newv2133;
                    Vector3 newv21332 = MenuBtns[7].transform.localPosition;
                    newv21332.x = 215;
                    MenuBtns[7].transform.localPosition = newv21332;  
                    Vector3 newv213321 = MenuBtns[8].transform.localPosition;
                    newv213321.x = 330;
                    MenuBtns[8].transform.localPosition = newv213321;                                                            
                }
            }
        }
        else
        {
            // Outside "FCL" the inventory button is hidden, and the remaining buttons are spread
            // over the space it would have used, for example x -330, -150, 0, 150, 300 for the
            // full build on ios or web.
            MenuBtns[5].Hide(true);
            if (CONTROLLER.TargetPlatform.Equals("ios") || CONTROLLER.TargetPlatform.Equals("web"))
            {
                if (CONTROLLER.isFreeVersion)
                {
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -350;
                    MenuBtns[2].transform.localPosition = newv2;

                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -200;
                    MenuBtns[3].transform.localPosition = newv21;                    
                    
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = -80;
                    MenuBtns[4].transform.localPosition = newv22;                    

                }
                else
                {
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -330;
                    MenuBtns[2].transform.localPosition = newv2;

                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -150;
                    MenuBtns[3].transform.localPosition = newv21;                    
                    
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = 0;
                    MenuBtns[4].transform.localPosition = newv22;   
                    
                    Vector3 newv213 = MenuBtns[6].transform.localPosition;
                    newv213.x = 150;
                    MenuBtns[6].transform.localPosition = newv213;                    

                    Vector3 newv2133 = MenuBtns[7].transform.localPosition;
                    newv2133.x = 300;
                    MenuBtns[7].transform.localPosition = newv2133;                                                            
                
                }
            }
            else
            {
                if (CONTROLLER.isFreeVersion)
                {
                    // Same two-row free layout as the "FCL" case above, but without button 5: x
                    // goes -350, -225, -140, -50 for buttons 2, 3, 4, 8.
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -350;
                    MenuBtns[2].transform.localPosition = newv2;
                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -225;
                    MenuBtns[3].transform.localPosition = newv21;
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = -140;
                    MenuBtns[4].transform.localPosition = newv22;
                    Vector3 newv22312 = MenuBtns[8].transform.localPosition;
                    newv22312.x = -50;
                    MenuBtns[8].transform.localPosition = newv22312;
                    Vector3 newv2234 = MenuBtns[2].transform.localPosition;
                    newv2234.y = -185;
                    MenuBtns[2].transform.localPosition = newv2234;
                    Vector3 newv21234 = MenuBtns[3].transform.localPosition;
                    newv21234.y = -185;
                    MenuBtns[3].transform.localPosition = newv21234;
                    Vector3 newv2z1234 = MenuBtns[4].transform.localPosition;
                    newv2z1234.y = -185;
                    MenuBtns[4].transform.localPosition = newv2z1234;
                    Vector3 newv211234 = MenuBtns[6].transform.localPosition;
                    newv211234.y = -185;
                    MenuBtns[6].transform.localPosition = newv211234;
                    Vector3 newv2z1234123 = MenuBtns[8].transform.localPosition;
                    newv2z1234123.y = -185;
                    MenuBtns[8].transform.localPosition = newv2z1234123;
                    Vector3 newv21213 = MenuBtns[7].transform.localPosition;
                    newv21213.y = -185;
                    MenuBtns[7].transform.localPosition = newv21213;
                    Vector3 newv211234123 = MenuBtns[11].transform.localPosition;
                    newv211234123.y = -290;
                    MenuBtns[11].transform.localPosition = newv211234123;
                    Vector3 newv21212311 = MenuBtns[12].transform.localPosition;
                    newv21212311.y = -290;
                    MenuBtns[12].transform.localPosition = newv21212311;



                }
                else
                {                    
                    Vector3 newv2 = MenuBtns[2].transform.localPosition;
                    newv2.x = -330;
                    MenuBtns[2].transform.localPosition = newv2;
                    Vector3 newv21 = MenuBtns[3].transform.localPosition;
                    newv21.x = -185;
                    MenuBtns[3].transform.localPosition = newv21;
                    Vector3 newv22 = MenuBtns[4].transform.localPosition;
                    newv22.x = -70;
                    MenuBtns[4].transform.localPosition = newv22;
                    Vector3 newv213 = MenuBtns[6].transform.localPosition;
                    newv213.x = 45;
                    MenuBtns[6].transform.localPosition = newv213;
                    Vector3 newv2133 = MenuBtns[7].transform.localPosition;
                    newv2133.x = 185;
                    MenuBtns[7].transform.localPosition = newv2133;  
                    Vector3 newv213321 = MenuBtns[8].transform.localPosition;
                    newv213321.x = 330;
                    MenuBtns[8].transform.localPosition = newv213321;                                                            
                }
            }
        }
            
        // The WCCBuilt case runs last, so its x values replace the ones set above for buttons 3,
        // 4, 6, 7 (and 8 on other targets). Button 2 is hidden in that case, which is why it gets
        // no x here.
        if (CONTROLLER.WCCBuilt)
        {
            if (CONTROLLER.TargetPlatform.Equals("ios") || CONTROLLER.TargetPlatform.Equals("web"))
            {
                Vector3 newv22 = MenuBtns[3].transform.localPosition;
                newv22.x = -300;
                MenuBtns[3].transform.localPosition = newv22;

                Vector3 newv22312 = MenuBtns[4].transform.localPosition;
                newv22312.x = -100;
                MenuBtns[4].transform.localPosition = newv22312;

                Vector3 newv25 = MenuBtns[6].transform.localPosition;
                newv25.x = 100;
                MenuBtns[6].transform.localPosition = newv25;

                Vector3 newv223 = MenuBtns[7].transform.localPosition;
                newv223.x = 300;
                MenuBtns[7].transform.localPosition = newv223;                

            }
            else    
            {
                Vector3 newv22 = MenuBtns[3].transform.localPosition;
                newv22.x = -300;
                MenuBtns[3].transform.localPosition = newv22;

                Vector3 newv22312 = MenuBtns[4].transform.localPosition;
                newv22312.x = -160;
                MenuBtns[4].transform.localPosition = newv22312;

                Vector3 newv25 = MenuBtns[6].transform.localPosition;
                newv25.x = -20;
                MenuBtns[6].transform.localPosition = newv25;

                Vector3 newv223 = MenuBtns[7].transform.localPosition;
                newv223.x = 150;
                MenuBtns[7].transform.localPosition = newv223;

                Vector3 newv213 = MenuBtns[8].transform.localPosition;
                newv213.x = 330;
                MenuBtns[8].transform.localPosition = newv213;                
                
            }
        }       
       
        // Buttons 9 and 10 take the final x of button 7 so the three line up in one column. This
        // has to come after every branch above, since any of them can move button 7.
        float WCCX = MenuBtns[7].gameObject.transform.localPosition.x;
        Vector3 Newwcc = MenuBtns[9].gameObject.transform.localPosition;
        
        Newwcc.x = WCCX;
        
        MenuBtns[9].gameObject.transform.localPosition = Newwcc;


        float CBNowX = MenuBtns[7].gameObject.transform.localPosition.x;
        Vector3 CBNowwcc = MenuBtns[10].gameObject.transform.localPosition;

        CBNowwcc.x = CBNowX;

        MenuBtns[10].gameObject.transform.localPosition = CBNowwcc;

    }

    /// <summary>
    /// Has to be called before any button can react. Data is set to the array index, which is the
    /// only value MenuSelected and BackKeySelected check. Promo icons get PromoSelected only in the
    /// free build.
    /// </summary>
    public void addEventListener() {

        for (int i = 0; i < MenuBtns.Length; i++)
        {
            MenuBtns[i].Data = i;
            MenuBtns[i].SetValueChangedDelegate(MenuSelected);
        }

        if (CONTROLLER.isFreeVersion)
        {
            for (int i = 0; i < PromoIcons.Length; i++)
            {
                PromoIcons[i].Data = i;
                PromoIcons[i].SetValueChangedDelegate(PromoSelected);
            }
        }
    }

    /// <summary>
    /// Shows a badge with the number of games waiting on the player, e.g. a ChallengeYourTurnList
    /// of length 3 shows "3". The badge needs a user id, at least one entry and a completed initial
    /// login; in every other case both renderers are turned off.
    /// </summary>
    public void ChallengePopup()
    {
        if (CONTROLLER.ChallengeMyUid == null)
        {
            this.PopupCountText.gameObject.renderer.enabled = false;
            this.Popup.gameObject.renderer.enabled = false;
            return;
        }
        if (CONTROLLER.ChallengeYourTurnList.Length > 0 && CONTROLLER.ChallengeLoginData.InitialLogin && CONTROLLER.ChallengeMyUid != null)
        {
            
            this.PopupCountText.gameObject.renderer.enabled = true;
            // Concatenating with an empty string turns the integer length into its text.
            PopupCountText.Text = string.Empty + CONTROLLER.ChallengeYourTurnList.Length;
            this.Popup.gameObject.renderer.enabled = true;            
            return;
        }
      
        this.PopupCountText.gameObject.renderer.enabled = false;
        this.Popup.gameObject.renderer.enabled = false;
    }

   /// <summary>
   /// Runs as a repeating timer: after 300 seconds it starts a UserDetails request with "auto" and
   /// starts a new copy of itself by name. If there is no user id it stops itself; if the id goes
   /// away during the wait, the chain ends.
   /// </summary>
   IEnumerator getUserDetails() {
   
   		if (CONTROLLER.ChallengeMyUid == null)
        {
        	this.stopGettingUserDetails();
            yield break;
        }
   
   		yield return new WaitForSeconds(300);
   		
   		if (CONTROLLER.ChallengeMyUid != null)
        {
   			StartCoroutine( PHPChallengeIntegrator.instance.UserDetails("auto"));
   			// Restarting by string name keeps every link of the chain stoppable through
   			// StopCoroutine("getUserDetails") in stopGettingUserDetails.
   			StartCoroutine("getUserDetails");
   		}
   }

   /// <summary>
   /// Starting by name is required for stopGettingUserDetails to stop it. Each call starts a
   /// separate chain, so calling it twice runs two timers.
   /// </summary>
   public void startGettingUserDetails() {
   
   		this.StartCoroutine("getUserDetails");

   }

   public void stopGettingUserDetails() {
   
   		this.StopCoroutine("getUserDetails");

   }

   /// <summary>
   /// Builds the visible menu state in order: challenge widgets, button layout, logo, position,
   /// back-key and achievement state, then the promo icons. AlignButtons has to run after the
   /// challenge block, because it can rewrite the y of buttons 11 and 12 that the block has just
   /// placed.
   /// </summary>
   public void ShowMe() {

        // 0 is the play mode set for quick play in MenuSelected; button 1 sets 1 and button 11
        // sets 2.
        CONTROLLER.PlayModeSelected = 0;

        if (CONTROLLER.isChallengeOn)
        {
            CONTROLLER.ChallengeRecursion = true;
            this.ChallengePopup();
            this.AccountSettingsVisibility();
        }
        else
        {

            // With challenges off, buttons 11 and 12 are moved to x 1500, y -1800. The guard at
            // the top of MenuSelected also ignores presses on them in that case.
            Vector3 MainButtonNewPosY1 = MenuBtns[11].transform.localPosition;
            MainButtonNewPosY1.x = 1500;
            MenuBtns[11].transform.localPosition = MainButtonNewPosY1;
        
            Vector3 MainButtonpNewPosY1 = MenuBtns[11].transform.localPosition;
            MainButtonpNewPosY1.y = -1800;
            MenuBtns[11].transform.localPosition = MainButtonpNewPosY1;            

            Vector3 MainButtonNewPosY12 = MenuBtns[12].transform.localPosition;
            MainButtonNewPosY12.x = 1500;
            MenuBtns[12].transform.localPosition = MainButtonNewPosY12;            

            Vector3 MainButtonpNewPosY12 = MenuBtns[12].transform.localPosition;
            MainButtonpNewPosY12.y = -1800;
            MenuBtns[12].transform.localPosition = MainButtonpNewPosY12;            
        }

        this.AlignButtons();


        // The logo's state is picked by the game mode string, and input on it is disabled so it
        // only displays.
        Logo.controlIsEnabled = false;
        Logo.SetToggleState(CONTROLLER.gameMode);

        // The menu is shown and hidden by moving this object between CONTROLLER.SHOWPOS and
        // CONTROLLER.HIDEPOS, not by activating or deactivating it.
        this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;

        this.BackKeyEnable = true;

        // Always opens with the achievement popup in its closed state, so the next press of button
        // 7 takes the open branch.
        this.achievementsEnabled = false;
        AchievementStatus = 0;
        Vector3 movePosition = AchievementPop.transform.localPosition;
        movePosition.z = -10;
        AchievementPop.transform.localPosition = movePosition;

        // Restarts the promo icon rotation, which HideMe halts by stopping the current icon's
        // tween.
        this.ShowMoreApps();
        
    }

    /// <summary>
    /// Every MenuSelected action except quit calls this first, so back-key handling, achievement
    /// state and the challenge recursion flag are all cleared before another screen opens.
    /// </summary>
    public void HideMe() {

        this.BackKeyEnable = false;
        this.achievementsEnabled = false;
        CONTROLLER.ChallengeRecursion = false;
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        // Stopping the running tween also prevents its oncomplete callback, which is what keeps
        // the FadeOut and FadeOutCompleted loop going. In Awake PromoIconStatus is still 0, so
        // this targets PromoIcons[0].
        iTween.Stop(PromoIcons[PromoIconStatus].gameObject);
    }

    /// <summary>
    /// Places the account settings button: at x 10, y -325 once the player has logged in for
    /// challenges, or parked at x 1500, y -1800 otherwise. Both the free and full branches use y
    /// -325.
    /// </summary>
    public void AccountSettingsVisibility()
    {
        if (CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            Vector3 MainButtonNewPosY1 = MenuBtns[12].transform.localPosition;
            MainButtonNewPosY1.x = 10;
            MenuBtns[12].transform.localPosition = MainButtonNewPosY1;


            if (!CONTROLLER.isFreeVersion)
            {
                Vector3 MainButtonpNewPosY12 = MenuBtns[12].transform.localPosition;
                MainButtonpNewPosY12.y = -325;
                MenuBtns[12].transform.localPosition = MainButtonpNewPosY12;
            }
            else
            {
                Vector3 MainButtonpNewPosYP111 = MenuBtns[12].transform.localPosition;
                MainButtonpNewPosYP111.y = -325;
                MenuBtns[12].transform.localPosition = MainButtonpNewPosYP111;
            }            
        }
        else
        {            
            Vector3 MainButtonNewPosY1 = MenuBtns[12].transform.localPosition;
            MainButtonNewPosY1.x = 1500;
            MenuBtns[12].transform.localPosition = MainButtonNewPosY1;

            Vector3 MainButtonpNewPosY12 = MenuBtns[12].transform.localPosition;
            MainButtonpNewPosY12.y = -1800;
            MenuBtns[12].transform.localPosition = MainButtonpNewPosY12;

        }
    
    }

    /// <summary>
    /// Dispatches on the Data index stored by addEventListener. Button 8 quits without hiding the
    /// menu. Every other button hides the menu first, then opens a screen, loads a prefab or
    /// toggles the achievement popup. A Control that is not a UIButton makes _button null, so this
    /// handler expects UIButtons only.
    /// </summary>
    public void MenuSelected(IUIObject Control) {
        
        UIButton _button = Control as UIButton;
        GameObject obj = null;
        GameObject pFile = null;
        string saveGameStats = string.Empty;
        // Object.Equals compares the boxed Data with the boxed int, so this matches indices 11 and
        // 12. Presses on them are dropped while challenges are off.
        if (Equals(_button.Data, 11) || Equals(_button.Data, 12)) if (!CONTROLLER.isChallengeOn) return;

        if (_button.Data != null)
        {
            _button.controlIsEnabled = false;
            _button.controlIsEnabled = true;

            if (_button.Data.Equals(8))
            {
                CONTROLLER.QuitApp();
            }
            else
            {
                HideMe();
                // Quick play: fills the overs choices (the first is 1 in the editor and 5 on
                // devices) and then opens either the quick play screen or a prompt to resume,
                // depending on whether AutoSave has saved data.
                if (_button.Data.Equals(0)) {
                	
                	if (Application.isEditor) CONTROLLER.Overs[0] = 1;
                	else CONTROLLER.Overs[0] = 5;
                	CONTROLLER.Overs[1] = 10;
                	CONTROLLER.Overs[2] = 15;
                	CONTROLLER.Overs[3] = 20;
                	CONTROLLER.Overs[4] = 25;
                	CONTROLLER.Overs[5] = 30;
                    CONTROLLER.PlayModeSelected = 0;                	

                	saveGameStats = AutoSave.ReadFile();

                    if (saveGameStats == string.Empty || saveGameStats == null) QuickPlay.instance.ShowMe();
                	
                	else this.ShowSaveGamePopup();
                	
                }
                else if (_button.Data.Equals(1))
                {

            	if (Application.isEditor) CONTROLLER.Overs[0] = 1;
                	else CONTROLLER.Overs[0] = 5;
                	CONTROLLER.Overs[1] = 10;
                	CONTROLLER.Overs[2] = 15;
                	CONTROLLER.Overs[3] = 20;
                	CONTROLLER.Overs[4] = 25;
                	CONTROLLER.Overs[5] = 30;
                	
                    // In the free build the tournament button is labelled "BUY FULL GAME" by
                    // AlignButtons. So this undoes the HideMe above with ShowMe and opens a link
                    // instead of starting a tournament.
                    if (CONTROLLER.isFreeVersion)
                    {
                        this.ShowMe();
                        GUIModel.instance.OpenLink();
                    }
                    else
                    {
                        CONTROLLER.PlayModeSelected = 1;
                        saveGameStats = AutoSave.ReadFile();
                        // A saved match only counts for a tournament if the mode's PlayerPrefs key
                        // ("TournamentPlay", "WPLTournamentPlay" or "FCLTournamentPlay") exists.
                        // Otherwise the save file is deleted and treated as empty. Any other
                        // gameMode value keeps the save as read.
                        if (CONTROLLER.gameMode == "WCC")
                        {

                            if (PlayerPrefs.HasKey("TournamentPlay")) { 
                            
                            }
                            else {
                            	
                                AutoSave.DeleteFile();
                                saveGameStats = string.Empty;
                                
                            }

                        }
                        else if (CONTROLLER.gameMode == "WPL")
                        {

                            if (PlayerPrefs.HasKey("WPLTournamentPlay")) { 
                            
                            }
                            else {
                            
                            	AutoSave.DeleteFile();
                                saveGameStats = string.Empty;
                                
                            }                        
                        }
                        else if (CONTROLLER.gameMode == "FCL")
                        {

                            if (PlayerPrefs.HasKey("FCLTournamentPlay")) {
                            
                            }
                            else { 
                            
                            	AutoSave.DeleteFile();
                                saveGameStats = string.Empty;                           
                            
                            }                        
                        }

                        
                        // With no save a new tournament starts. With a save, GUIModel is told to
                        // continue it before the resume prompt is created.
                        if (saveGameStats == string.Empty || saveGameStats == null) GUIModel.instance.TournamentSelected();
                        
                        else {
                        	GUIModel.instance.ContinueFromSavedMatch();
                        	this.ShowSaveGamePopup();
                        }
                    }
                }
                else if (_button.Data.Equals(2))
                {
                    // Button 2 opens LandingPage; BackKeySelected also presses it, so the back key
                    // leads there.
                    LandingPage.instance.ShowMe();
                }
                else if (_button.Data.Equals(3))                
                {
                    //SETTINGS

                    obj =
                    (GameObject)Resources.Load("Prefabs/11_Settings");
                    pFile =
                    (GameObject)Instantiate(obj);
                    // Instantiate names the copy with a "(Clone)" suffix, so the name is set back
                    // to the prefab's name. The position is then set to x 0, y 0, z 1, one axis at
                    // a time, with the same pattern for each loaded page.
                    pFile.name = "11_Settings";
                    Vector3 newv2 = pFile.transform.localPosition;
                    newv2.x = 0;
                    pFile.transform.localPosition = newv2;
                    Vector3 newv3 = pFile.transform.localPosition;
                    newv3.y = 0;
                    pFile.transform.localPosition = newv3;
                    Vector3 newv4 = pFile.transform.localPosition;
                    newv4.z = 1;
                    pFile.transform.localPosition = newv4;

                }
                else if (_button.Data.Equals(4))
                {                
                    //HELP
                    obj =
                    (GameObject)Resources.Load("Prefabs/12_Help");
                    pFile =
                    (GameObject)Instantiate(obj);
                    pFile.name = "12_Help";
                    Vector3 newv2 = pFile.transform.localPosition;
                    newv2.x = 0;
                    pFile.transform.localPosition = newv2;
                    Vector3 newv3 = pFile.transform.localPosition;
                    newv3.y = 0;
                    pFile.transform.localPosition = newv3;
                    Vector3 newv4 = pFile.transform.localPosition;
                    newv4.z = 1;
                    pFile.transform.localPosition = newv4;

                }
                else if (_button.Data.Equals(5))
                {                
                    //INVENTORY
                    obj =
                    (GameObject)Resources.Load("Prefabs/InventoryPage");
                    pFile =
                    (GameObject)Instantiate(obj);
                    pFile.name = "InventoryPage";
                    Vector3 newv2 = pFile.transform.localPosition;
                    newv2.x = 0;
                    pFile.transform.localPosition = newv2;
                    Vector3 newv3 = pFile.transform.localPosition;
                    newv3.y = 0;
                    pFile.transform.localPosition = newv3;
                    Vector3 newv4 = pFile.transform.localPosition;
                    newv4.z = 1;
                    pFile.transform.localPosition = newv4;
                    // When CONTROLLER.receivedAdEvent is set, the inventory page sits 30 units
                    // lower, at y -30.
                    if (CONTROLLER.receivedAdEvent)
                    {
                        Vector3 newv31 = pFile.transform.localPosition;
                        newv31.y = -30;
                        pFile.transform.localPosition = newv31;
                    }
                }
                else if (_button.Data.Equals(6))
                {                
                	// The analytics event is sent only when its binder exists, so the stats page
                	// still opens without it.
                	if (GoogleAnalyticsBinder.instance != null) GoogleAnalyticsBinder.instance.PostEvent("Stats");
                    
                    obj =
                    (GameObject)Resources.Load("Prefabs/16_Profile");
                    pFile =
                    (GameObject)Instantiate(obj);
                    pFile.name = "16_Profile";
                    Vector3 newv2 = pFile.transform.localPosition;
                    newv2.x = 0;
                    pFile.transform.localPosition = newv2;
                    Vector3 newv3 = pFile.transform.localPosition;
                    newv3.y = 0;
                    pFile.transform.localPosition = newv3;
                    Vector3 newv4 = pFile.transform.localPosition;
                    newv4.z = 1;
                    pFile.transform.localPosition = newv4;

                }
                else if (_button.Data.Equals(7))
                {
                    MenuBtns[7].controlIsEnabled = false;
                    MenuBtns[7].controlIsEnabled = true;
                    // HideMe above moved the menu to HIDEPOS and cleared the flags, so this puts
                    // the menu back in view before the popup toggles.
                    this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
                    Hashtable args = new Hashtable();
                    if (AchievementStatus == 0)
                    {
                        // Opening first snaps the popup to y -200, then moves it to the local
                        // origin over 0.2 seconds. Input now goes to the popup, so the back key
                        // closes it rather than opening button 2's page.
                        AchievementStatus = 1;
                        Vector3 movePosition = AchievementPop.transform.localPosition;
                        movePosition.y = -200;
                        AchievementPop.transform.localPosition = movePosition;
                        args.Add("position", Vector3.zero);
                        args.Add("time", 0.2f);
                        args.Add("islocal", true);
                        iTween.MoveTo(AchievementPop, args);
                        this.BackKeyEnable = false;
                        this.achievementsEnabled = true;
                    }
                    else
                    {
                        // Closing moves the popup back to (0, -200, 0) over 0.2 seconds and gives
                        // the back key its normal role again.
                        AchievementStatus = 0;
                        args.Add("position", new Vector3(0, -200, 0));
                        args.Add("time", 0.2f);
                        args.Add("islocal", true);
                        iTween.MoveTo(AchievementPop, args);
                        this.BackKeyEnable = true;
                        this.achievementsEnabled = false;
                    }
                }
                else if (_button.Data.Equals(9))
                {
                	if (GoogleAnalyticsBinder.instance != null) GoogleAnalyticsBinder.instance.PostEvent("Hall_of_fame");
                	
                    obj =
                       (GameObject)Resources.Load("Prefabs/17_Fame");
                    pFile =
                    (GameObject)Instantiate(obj);
                    pFile.name = "17_Fame";
                    Vector3 newv2 = pFile.transform.localPosition;
                    newv2.x = 0;
                    pFile.transform.localPosition = newv2;
                    Vector3 newv3 = pFile.transform.localPosition;
                    newv3.y = 0;
                    pFile.transform.localPosition = newv3;
                    Vector3 newv4 = pFile.transform.localPosition;
                    newv4.z = 1;
                    pFile.transform.localPosition = newv4;

                }
                else if (_button.Data.Equals(10))
                {
                	if (GoogleAnalyticsBinder.instance != null) GoogleAnalyticsBinder.instance.PostEvent("Hall_of_shame");
                	
                    obj =
                    (GameObject)Resources.Load("Prefabs/18_Shame");
                    pFile =
                    (GameObject)Instantiate(obj);
                    pFile.name = "18_Shame";
                    Vector3 newv2 = pFile.transform.localPosition;
                    newv2.x = 0;
                    pFile.transform.localPosition = newv2;
                    Vector3 newv3 = pFile.transform.localPosition;
                    newv3.y = 0;
                    pFile.transform.localPosition = newv3;
                    Vector3 newv4 = pFile.transform.localPosition;
                    newv4.z = 1;
                    pFile.transform.localPosition = newv4;

                }
                
                else if (_button.Data.Equals(11))
                {

                    // Challenge mode uses its own overs table (1, 2, 5, 10, 20, 30) and play mode
                    // 2. Players who have not logged in go to the login screen; others go to the
                    // challenge home screen.
                    CONTROLLER.ConfidenceVal = 0;
                	
                	CONTROLLER.Overs[0] = 1;
                	CONTROLLER.Overs[1] = 2;
                	CONTROLLER.Overs[2] = 5;
                	CONTROLLER.Overs[3] = 10;
                	CONTROLLER.Overs[4] = 20;
                	CONTROLLER.Overs[5] = 30;
                    CONTROLLER.PlayModeSelected = 2;

                    if (!CONTROLLER.ChallengeLoginData.InitialLogin)
                    {
                        this.HideMe();
                        ChallengeLogin.instance.ShowMe();
                    }
                    else
                    {
                        this.HideMe();
                        ChallengeHome.instance.ShowMe();
                    }

                }
                else if (_button.Data.Equals(12))
                {                
                    //ACCOUNT SETTINGS
                    AccountSettings.instance.ShowMe();
                }
            }
        }
    }    

    /// <summary>
    /// Only wired in the free build. Icon 0 and icon 1 each open a different link through GUIModel;
    /// any other index does nothing.
    /// </summary>
    public void PromoSelected(IUIObject Control) {

        UIButton _button = Control as UIButton;

        if (_button.Data != null)
        {

            if (_button.Data.Equals(0))
            {
                GUIModel.instance.OpenBWLink();
            }
            else if (_button.Data.Equals(1))
            {
                GUIModel.instance.OpenCHLink();
            }

        }
    }

    /// <summary>
    /// Hides every promo icon first, so only the icons chosen below are visible. Web builds, full
    /// builds and one store value show none.
    /// </summary>
    private void ShowMoreApps() {

        for (int i = 0; i < PromoIcons.Length; i++)
        {
            PromoIcons[i].Hide(true);
        }
        if (CONTROLLER.isFreeVersion && !CONTROLLER.TargetPlatform.Equals("web") && !CONTROLLER.STORE.Equals("intelappup"))
        {
            // On ios and on some stores the rotation starts from icon 1 at full alpha.
            // FadeOutCompleted then wraps the index, so with two icons the shown icon goes 1, 0, 1
            // and so on.
            if (CONTROLLER.TargetPlatform.Equals("ios") || CONTROLLER.STORE.Equals("android") || CONTROLLER.STORE.Equals("kindle"))
            {
                PromoIconStatus = 1;
                Color newColor = PromoIcons[1].gameObject.renderer.material.color;
                newColor.a = 1;
                PromoIcons[1].gameObject.renderer.material.color = newColor;
                PromoIcons[1].Hide(false);
                this.StartAnimating();
            }
            else if (CONTROLLER.STORE.Equals("samsung"))
            {
                // On this store icon 1 is shown without animation, and PromoIconStatus keeps its
                // earlier value.
                PromoIcons[1].Hide(false);
            }
        }
    }

    /// <summary>
    /// Entry point of the fade loop FadeOut, FadeOutCompleted, FadeInCompleted and back to FadeOut;
    /// each step is started by the previous tween's oncomplete.
    /// </summary>
    private void StartAnimating()
    {
        this.FadeOut();
    }

    private void FadeOut() {
        Hashtable args = new Hashtable();
        args.Add("alpha", 0);
        args.Add("time", 0.5f);
        args.Add("islocal", true);
        // The icon stays fully visible for 6 seconds before the 0.5 second fade to alpha 0 starts.
        args.Add("delay", 6);
        // iTween calls the callback by method name on this object when the tween ends, which is
        // why FadeOutCompleted is public.
        args.Add("oncomplete", "FadeOutCompleted");
        args.Add("oncompletetarget", this.gameObject);
        iTween.FadeTo(PromoIcons[PromoIconStatus].gameObject, args);
    }

    /// <summary>
    /// Hides the faded icon, moves to the next index and wraps at the end of PromoIcons. It sets
    /// that icon's material alpha to 0 before showing it, so the 0.5 second fade to 1 starts from
    /// invisible.
    /// </summary>
    public void FadeOutCompleted()
    {

        PromoIcons[PromoIconStatus].Hide(true);
        PromoIconStatus++;
        if (PromoIconStatus >= PromoIcons.Length)
            PromoIconStatus = 0;
        PromoIcons[PromoIconStatus].Hide(false);

        Color newColor = PromoIcons[PromoIconStatus].gameObject.renderer.material.color;
        newColor.a = 0;
        PromoIcons[PromoIconStatus].gameObject.renderer.material.color = newColor;


        Hashtable args = new Hashtable();
        args.Add("alpha", 1);
        args.Add("time", 0.5f);
        args.Add("islocal", true);
        args.Add("oncomplete", "FadeInCompleted");
        args.Add("oncompletetarget", this.gameObject);
        iTween.FadeTo(PromoIcons[PromoIconStatus].gameObject, args);

    }

    /// <summary>
    /// Closes the loop by starting the next delayed fade-out on the icon now showing.
    /// </summary>
    public void FadeInCompleted()
    {
        this.FadeOut();
    }

    /// <summary>
    /// When BackKeyEnable and achievementsEnabled are both false (the menu is hidden), the back key
    /// does nothing here.
    /// </summary>
    public void BackKeySelected()
    {
        if (BackKeyEnable)
        {
            // Sending the button itself matches a normal press, so the usual HideMe runs and the
            // page of button 2 opens.
            this.MenuSelected(this.MenuBtns[2]);
        }
        else if (achievementsEnabled)
        {
            // Button 7 with AchievementStatus 1 takes the closing branch, which puts the popup
            // away and turns BackKeyEnable back on.
            this.MenuSelected(this.MenuBtns[7]);
        }
    }

    /// <summary>
    /// Creates the resume prompt from the GameQuitConfirm prefab and names it SaveGamePopup. It is
    /// placed at x 0, y 0, z 1 like the pages MenuSelected loads.
    /// </summary>
    public void ShowSaveGamePopup()
    {

        GameObject obj =
        (GameObject)Resources.Load("Prefabs/GameQuitConfirm");
        GameObject pFile =
        (GameObject)Instantiate(obj);
        pFile.name = "SaveGamePopup";
        Vector3 newv2 = pFile.transform.localPosition;
        newv2.x = 0;
        pFile.transform.localPosition = newv2;
        Vector3 newv3 = pFile.transform.localPosition;
        newv3.y = 0;
        pFile.transform.localPosition = newv3;
        Vector3 newv4 = pFile.transform.localPosition;
        newv4.z = 1;
        pFile.transform.localPosition = newv4;

    }

}
