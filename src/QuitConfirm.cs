using UnityEngine;

[System.Serializable]
public class QuitConfirm : MonoBehaviour {
    [System.NonSerialized]
    public static QuitConfirm instance;
	
    /// <summary>
    /// Full-screen blocker behind the dialog; Start makes its material 80% opaque.
    /// </summary>
    public UIStateToggleBtn Blocker;
    public SpriteText QuitText;
    public UIButton YesBtn;
    public UIButton NoBtn;
    /// <summary>
    /// Read only when No is pressed in the MainMenu scene, where it is matched against fixed names
    /// to pick the screen to return to. An unmatched value, or a match whose target instance is
    /// null, falls through to the PlayModeSelected fallback.
    /// </summary>
    public string calledFrom;
    
    public QuitConfirm () {}
    
    	/// <summary>
    	/// Awake runs before Start, so instance is already set by the time the buttons get their
    	/// listeners.
    	/// </summary>
    	protected virtual void Awake(){
                instance = this;
        }
    
    	protected virtual void Start (){
                // Color is a value type, so the alpha is changed on a copy and the whole color is
                // assigned back to the material; setting the alpha on the returned value alone
                // would not reach the material.
                Color blockerColor = Blocker.gameObject.renderer.material.color;
                blockerColor.a = 0.8f;
                Blocker.gameObject.renderer.material.color = blockerColor;
                addEventListener();
        }
    
    	/// <summary>
    	/// Both buttons share one handler, and Data tags them so CloseErrorMsg can tell them apart:
    	/// 0 for Yes and 1 for No.
    	/// </summary>
    	public virtual void addEventListener (){
                YesBtn.Data = 0;
                YesBtn.SetValueChangedDelegate(new EZValueChangedDelegate(CloseErrorMsg) );
                NoBtn.Data = 1;
                NoBtn.SetValueChangedDelegate(new EZValueChangedDelegate(CloseErrorMsg) );
                // Click sounds are attached only when a ButtonSource exists in the scene;
                // otherwise the buttons keep their existing sound setting.
                if (ButtonSource.instance != null) {
                        YesBtn.soundOnClick = ButtonSource.instance.audioSource;
                        NoBtn.soundOnClick = ButtonSource.instance.audioSource;
                }
                // The prompt depends on the scene. MainMenu asks about resuming a saved game, and
                // Ground asks about quitting. In any other scene QuitText keeps the text it
                // already had.
                if (Application.loadedLevelName == "MainMenu") {
                        QuitText.Text = "It seems there is an unfinished game. Do you want to continue?";
                }else {
                        if (Application.loadedLevelName == "Ground") {
                                // Both play-mode branches set the same quit text.
                                if (CONTROLLER.PlayModeSelected == 0) {
                                        QuitText.Text = "ARE YOU SURE YOU WANT TO QUIT THE GAME?";
                                }else {
                                        QuitText.Text = "ARE YOU SURE YOU WANT TO QUIT THE GAME?";
                                }
                        }
                }
        }
    
    	/// <summary>
    	/// Closes the dialog and acts on the answer by scene and button. Controls that are not a
    	/// UIButton are ignored.
    	/// </summary>
    	public virtual void CloseErrorMsg (IUIObject Control){
                UIButton button = Control as UIButton;
                if (button != null) {
                        // Unity defers the destroy until the end of the frame, so the rest of this
                        // method still runs after this call.
                        Object.Destroy(gameObject);
                        // Data holds an object, so the Boo runtime equality operator compares the
                        // boxed value with 0 by value rather than by reference.
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button.Data, 0) ) {
                                if (Application.loadedLevelName == "MainMenu") {
                                        // Yes in MainMenu resumes the saved game. It sets the
                                        // flag, loads the save, shows a loading page, and then
                                        // spawns the LoadScene object.
                                        CONTROLLER.GameStartsFromSave = true;
                                        AutoSave.LoadGame();
                                        GameObject prefab = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
                                        GameObject loadingPage = Instantiate(prefab) as GameObject;
                                        // Instantiate appends "(Clone)" to the name, so the plain
                                        // prefab name is restored here.
                                        loadingPage.name = "23_LoadingPage";
                                        loadingPage.transform.localPosition = new Vector3(0, 0, 1);
                                        // SendMessage calls UpdateText on every component of the
                                        // loading page that defines it, passing this string.
                                        loadingPage.SendMessage("UpdateText", "Building ground...");
                                        prefab = Resources.Load("Prefabs/LoadScene") as GameObject;
                                        GameObject loadScene = (GameObject)Instantiate(prefab);
                                        loadScene.name = "LoadScene";
                                }else {
                                        if (Application.loadedLevelName == "Ground") {
                                                // Yes in Ground quits the match. It removes the
                                                // ground, hides the pause screen and tells the game
                                                // model the game was quitted.
                                                GroundController.instance.removeGround();
                                                PauseGameScreen.instance.Hide(true);
                                                GameModel.instance.GameQuitted();
                                        }
                                }
                        }else {
                                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button.Data, 1) ) {
                                        if (Application.loadedLevelName == "MainMenu") {
                                                // No in MainMenu discards the save by clearing the
                                                // flag and deleting the file. It then returns to the
                                                // screen named by calledFrom.
                                                CONTROLLER.GameStartsFromSave = false;
                                                AutoSave.DeleteFile();
                                                Debug.Log("calledFrom :: " + calledFrom + " :: " + ChallengeHome.instance + " :: " + ChallengeScreenScript.instance);
                                                if (calledFrom == "toss") {
                                                        TossPage.instance.ShowMe();
                                                }else {
                                                        // Each named caller runs only if its instance
                                                        // exists; otherwise the comparisons continue. For
                                                        // example, with calledFrom "WPLPlayOff", a null
                                                        // WPLPlayOff.instance and PlayModeSelected 1,
                                                        // control reaches GUIModel.TournamentSelected.
                                                        if (calledFrom == "WPLLeaguePage" && WPLLeaguePage.instance != null) {
                                                                WPLLeaguePage.instance.CheckForTeam();
                                                        }else {
                                                                if (calledFrom == "WPLPlayOff" && WPLPlayOff.instance != null) {
                                                                        WPLPlayOff.instance.CheckForTeam();
                                                                }else {
                                                                        if (calledFrom == "ChallengeHome" && ChallengeHome.instance != null) {
                                                                                ChallengeHome.instance.NewGameBtnClicked();
                                                                        }else {
                                                                                if (calledFrom == "ChallengeScreenScript" && ChallengeScreenScript.instance != null) {
                                                                                        // The challenge screen's size and position are
                                                                                        // reset, then set with argument 1, before it is
                                                                                        // shown.
                                                                                        ChallengeScreenScript.instance.ResetSizeandPosition();
                                                                                        ChallengeScreenScript.instance.SetSizeandPosition(1);
                                                                                        ChallengeScreenScript.instance.ShowMe();
                                                                                }else {
                                                                                        if (calledFrom == "WPLFinal" && WPLFinal.instance != null) {
                                                                                                WPLFinal.instance.CheckForTeam();
                                                                                        }else {
                                                                                                // This fallback picks the screen by play mode: 0 is
                                                                                                // quick play, 1 is tournament and 2 is challenge.
                                                                                                // Any other value shows nothing.
                                                                                                if (CONTROLLER.PlayModeSelected == 0) {
                                                                                                        QuickPlay.instance.ShowMe();
                                                                                                }else {
                                                                                                        if (CONTROLLER.PlayModeSelected == 1) {
                                                                                                                GUIModel.instance.TournamentSelected();
                                                                                                        }else {
                                                                                                                if (CONTROLLER.PlayModeSelected == 2) {
                                                                                                                        // Challenge mode shows the login screen until
                                                                                                                        // InitialLogin is true, and the challenge home after
                                                                                                                        // that.
                                                                                                                        if (!CONTROLLER.ChallengeLoginData.InitialLogin) {
                                                                                                                                ChallengeLogin.instance.ShowMe();
                                                                                                                        }else {
                                                                                                                                ChallengeHome.instance.ShowMe();
                                                                                                                        }
                                                                                                                }
                                                                                                        }
                                                                                                }
                                                                                        }
                                                                                }
                                                                        }
                                                                }
                                                        }
                                                }
                                        }else {
                                                // No in Ground keeps the match going and returns to
                                                // the pause screen.
                                                if (Application.loadedLevelName == "Ground") {
                                                        GameModel.instance.AgainToGamePauseScreen();
                                                }
                                        }
                                }
                        }
                }
        }
}
