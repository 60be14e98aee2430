/*
 * Runs a manual fielding editor. On Start it finds its child UI by path, swaps the main camera for
 * an intro camera that iTween flies to an overhead view, and attaches a ManualFieldMovement to
 * every fielder after list slot 0. Once instructions close and allowPlacing is true, Update
 * raycasts clicks to pick the fielder under the cursor, and while dragging it sends ground points
 * to fieldSpotSelected, which applies placement rules before moving that fielder. Save runs the
 * inner-circle and side checks, writes positions into one of GroundController's ten position
 * arrays, then tears everything down. selectedFieldIndex and fieldMovement are the shared state
 * most methods index with.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class ManualField : MonoBehaviour
{
    /// <summary>
    /// Singleton reference, assigned in Start rather than Awake, so it stays null until this
    /// component's first frame.
    /// </summary>
    public static ManualField instance;
    /// <summary>
    /// Converts Mathf.Atan2 radians to degrees, e.g. PI/2 becomes 90.
    /// </summary>
    const float RAD2DEG = 180.0f / Mathf.PI;

    /// <summary>
    /// Prefab that showInstructions instantiates every time it runs.
    /// </summary>
    public GameObject manualFieldInstruction;

    UIButton saveBtn;
    UIButton cancelBtn;
    UIButton leftBtn;
    UIButton rightBtn;

    SpriteText errorText;
    SpriteText fielderName;

    //Camera
    Camera mainCam, introCamera;
    GameObject introCamGO, introCameraPivot;
    GameObject outField;

    SpriteText offsideText;
    SpriteText legSideText;
    SpriteText powerPlayText;

    /// <summary>
    /// allowPlacing gates all click, drag and icon-pulse handling; only closeInstructions and
    /// showButtons set it true. isDragging lasts from a qualifying press in isMouseDown until the
    /// mouse button is released.
    /// </summary>
    bool allowPlacing, isDragging;

    /// <summary>
    /// Index into fieldMovement and PreviewScreen.FielderIcon, so value n refers to
    /// GroundController.fielder[n + 1]; its default of 0 starts with the first fielder after slot 0
    /// selected.
    /// </summary>
    int selectedFieldIndex;
    /// <summary>
    /// Entry i is the component added to GroundController.fielder[i + 1]; an entry stays null when
    /// that list slot is not a GameObject.
    /// </summary>
    ManualFieldMovement[] fieldMovement;

    //taping
    int inputCount;
    /// <summary>
    /// Time of the last unmatched tap in checkInput, used with inputCount to spot a second tap
    /// within 0.4 s.
    /// </summary>
    float inputTime;

    //Dragging
    float scrollRatio, touchDelta;
    /// <summary>
    /// Last pointer position in checkInput; each held frame measures touchDelta from it and then
    /// overwrites it.
    /// </summary>
    Vector3 inputPos;
    /// <summary>
    /// Written by fieldRestrictionOnSide and read by saveBtnClicked, so it is only current right
    /// after that check runs.
    /// </summary>
    int innerFielder;

    /// <summary>
    /// Camera of the object named "MainCamera", used by showButtons to turn the screen corner into
    /// world coordinates for button placement.
    /// </summary>
    Camera renderCamera;

    GameObject blocker;

    GameObject stadiumGO;

    #region Text functions
    /// <summary>
    /// The rename must happen before Start, because setManualFieldPage builds child lookup paths
    /// such as "ManualField/SaveBtn" from this name.
    /// </summary>
    protected virtual void Awake()
    {
        gameObject.name = "ManualField";
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;

        // Degrees of yaw per dragged pixel, so a drag across two screen widths turns 360 degrees;
        // at a width of 1024 that is 360 / 2048, about 0.176.
        scrollRatio = 360f / (Screen.width * 2f);
    }

    // Use this for initialization
    protected virtual void Start()
    {
        instance = this;
        // setManualFieldPage fills saveBtn and cancelBtn, so it has to run before
        // addEventListener, which uses them.
        setManualFieldPage();
        addEventListener();

        // Cleared again in removeEventListener when the editor closes.
        GameModel.instance.isShowingManualField = true;

        GroundController.instance.ActivateStadiumAndSkybox(true);
        loadGroundOutField();
    }

    /// <summary>
    /// Acts as a toggle: the call from Start loads and names the outer ground prefab, and the later
    /// call from saveAndCloseManualField finds it set and destroys it.
    /// </summary>
    void loadGroundOutField()
    {
        if(stadiumGO != null)
            Destroy(stadiumGO);
        else
        {
            GameObject stadiumPrefab = Resources.Load<GameObject>("Prefabs/GroundOuterArea");
            stadiumGO = Instantiate(stadiumPrefab) as GameObject;
            stadiumGO.name = "GroundOuterArea";
            // In the "WCC" game mode the Tile1 child of the new area gets the "Grass" texture from
            // Resources.
            if (CONTROLLER.gameMode == "WCC") //WCC
            {
                GameObject objToChangeTexture = GameObject.Find("GroundOuterArea/Tile1");
                objToChangeTexture.renderer.material.mainTexture = Resources.Load("Grass") as Texture;
            }
        }
    }

    #endregion
    #region Update Mouse and Camera
    protected virtual void FixedUpdate()
    {
        // The same press check also runs from Update, so a press is polled both per physics step
        // and per frame.
        if (allowPlacing == true)
            isMouseDown();
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (allowPlacing == true)
            isMouseDown();

        // The bounds check keeps fieldMovement indexing valid; while the button is held each frame
        // sends the ground hit under the cursor to fieldSpotSelected, and a frame whose ray misses
        // moves nothing.
        if (isDragging == true && selectedFieldIndex >= 0 && selectedFieldIndex < fieldMovement.Length && allowPlacing == true)
        {
            Ray cameraRay = introCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit cameraRayhit = new RaycastHit();

            //Ignore layer 8
            int mask = 1 << 8;
            // 1 << 8 is 256; inverting it makes the ray hit every layer except layer 8.
            mask = ~mask;

            // y stays 0, so only the ground-plane x and z of the hit are used.
            Vector3 thePosition = new Vector3(0, 0, 0);

            if (Physics.Raycast(cameraRay, out cameraRayhit, 1000, mask))
            {
                thePosition.x = cameraRayhit.point.x;
                thePosition.z = cameraRayhit.point.z;
                fieldSpotSelected(thePosition);
            }
        }

        if (selectedFieldIndex >= 0 && selectedFieldIndex < fieldMovement.Length && allowPlacing == true && fieldMovement[selectedFieldIndex].fieldIndicator != null)
        {
            // PingPong(t, 0.5) swings between 0 and 0.5, so scale swings between 0.5 and 1; x and
            // y are then multiplied by 2.5, making the selected icon pulse between 1.25 and 2.5 on
            // those axes. resetFielder later restores them to 1.
            float scale = Mathf.PingPong(Time.time * 1f, 0.5f) + 0.5f;
            PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale = (
                Vector3.one * scale);

            Vector3 tempScale = PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale;
            tempScale.y = tempScale.y * 2.5f;
            PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale = tempScale;
            Vector3 tempScale1 = PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale;
            tempScale1.x = tempScale1.x * 2.5f;
            PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale = tempScale1;
        }
    }

    /// <summary>
    /// Handles the press that selects a fielder and starts a drag. If the ray misses, thePosition
    /// stays at the origin, whose distance 0 passes the under-67 test, so dragging still starts.
    /// </summary>
    void isMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray cameraRay = introCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit cameraRayhit = new RaycastHit();

            //Ignore layer 8
            int mask = 1 << 8;
            mask = ~mask;
            Vector3 thePosition = new Vector3(0, 0, 0);

            if (Physics.Raycast(cameraRay, out cameraRayhit, 1000, mask))
            {
                thePosition.x = cameraRayhit.point.x;
                thePosition.z = cameraRayhit.point.z;
            }

            //box collider
            if (Vector3.Distance(new Vector3(0, 0, 0), thePosition) < 67)
            {
                int _index = checkFielderSelect(Input.mousePosition);

                // The old indicator is whitened and resetFielder runs before selectedFieldIndex
                // changes, because resetFielder acts on whatever index is current.
                if (_index != selectedFieldIndex && _index != -1)
                {
                    fieldMovement[selectedFieldIndex].fieldIndicator.renderer.material.color = Color.white;
                    resetFielder();
                    selectedFieldIndex = _index;
                    rotateCamToFielder();
                }
                // Set even when the press hits no fielder, so dragging then moves the fielder
                // already selected.
                isDragging = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
            isDragging = false;
    }

    /// <summary>
    /// Finds each UI child by path under this object's name and null-checks every lookup. Save
    /// shifts right by CONTROLLER.xOffSet, while Cancel and the fielder panel shift left by the
    /// same amount. The text fields start empty.
    /// </summary>
    void setManualFieldPage()
    {
        string _ctrlStr = gameObject.name;

        //Save Btn
        GameObject _tempObject = null;
        string _objStr = null;

        _objStr = _ctrlStr + "/SaveBtn";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            Vector3 temp = _tempObject.transform.localPosition;
            temp.x = temp.x + CONTROLLER.xOffSet;
            _tempObject.transform.localPosition = temp;
            saveBtn = _tempObject.GetComponent("UIButton") as UIButton;
        }


        //Camera
        renderCamera = GameObject.Find("MainCamera").GetComponent("Camera") as Camera;

        //Cancel Btn
        _objStr = _ctrlStr + "/CancelBtn";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            Vector3 temp = _tempObject.transform.localPosition;
            temp.x = temp.x - CONTROLLER.xOffSet;
            _tempObject.transform.localPosition = temp;
            cancelBtn = _tempObject.GetComponent("UIButton") as UIButton;
        }

        //Error Text
        _objStr = _ctrlStr + "/ErrorTxt";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            errorText = _tempObject.GetComponent("SpriteText") as SpriteText;
            errorText.Text = string.Empty;
        }

        //offside
        _objStr = _ctrlStr + "/OffSide";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            offsideText = _tempObject.GetComponent("SpriteText") as SpriteText;
            offsideText.Text = string.Empty;
        }

        //LegSide
        _objStr = _ctrlStr + "/LegSide";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            legSideText = _tempObject.GetComponent("SpriteText") as SpriteText;
            legSideText.Text = string.Empty;
        }

        //PowerPlay
        _objStr = _ctrlStr + "/PowerPlay";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            powerPlayText = _tempObject.GetComponent("SpriteText") as SpriteText;
            powerPlayText.Text = string.Empty;
        }

        //Name Text
        _objStr = _ctrlStr + "/FielderSelection/Fielder/FielderTxt";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            fielderName = _tempObject.GetComponent("SpriteText") as SpriteText;
            fielderName.Text = string.Empty;
        }

        //FielderSelection
        _objStr = _ctrlStr + "/FielderSelection";
        _tempObject = GameObject.Find(_objStr);

        if (_tempObject != null)
        {
            Vector3 temp = _tempObject.transform.localPosition;
            temp.x = temp.x - CONTROLLER.xOffSet;
            _tempObject.transform.localPosition = temp;
        }

        // Both camera objects are found by name; the intro camera is parented to a pivot at the
        // origin and starts low at (-52, 6, -15) with a yaw of 60 and FOV 60.
        introCamGO = GameObject.Find("IntroCamera");
        introCameraPivot = GameObject.Find("IntroCameraPivot");
        outField = GameObject.Find("OutField");

        mainCam = Camera.main;
        introCamera = introCamGO.GetComponent(typeof(Camera)) as Camera;

        if (introCamera != null)
        {
            introCamGO.transform.parent = introCameraPivot.transform;
            introCamera.fieldOfView = 60;
            introCameraPivot.transform.position = new Vector3(0, 0, 0);
            introCameraPivot.transform.eulerAngles = new Vector3(0, 0, 0);
            introCamGO.transform.position = new Vector3(-52, 6, -15);
            introCamGO.transform.localEulerAngles = new Vector3(0, 60, 0);
            introCamera.enabled = true;
        }

        // Gives OutField a collider so the ground raycasts have a surface to hit;
        // saveAndCloseManualField destroys it.
        if (outField != null)
            outField.gameObject.AddComponent("BoxCollider");

        // Disabled so that only the intro camera renders while editing; saveAndCloseManualField
        // turns it back on.
        if (mainCam != null)
            mainCam.enabled = false;

        Scoreboard.instance.Hide(true);
        BowlingControls.instance.Hide(true);
        BowlingControls.instance.HideBlocker();
        // fieldMovement has to exist before initManualField, because rotateCamToFielder indexes
        // it. "hideButton" leaves Save and Cancel parked off-screen.
        addManualFieldMovement();
        initManualField("hideButton");

        // Over 3 s the camera moves to (0, 113, -30.8) and pitches to 78.6 for a near top-down
        // view; iTween then calls showInstructions on this object. Without a camera object it is
        // called at once.
        if (introCamGO != null)
        {
            Hashtable parms = new Hashtable();
            parms.Add("position", new Vector3(0, 113, -30.8f));
            parms.Add("time", 3);
            parms.Add("oncomplete", "showInstructions");
            parms.Add("oncompletetarget", this.gameObject);
            iTween.MoveTo(introCamGO, parms);

            parms = new Hashtable();
            parms.Add("rotation", new Vector3(78.6f, 0, 0));
            parms.Add("time", 3);
            iTween.RotateTo(introCamGO, parms);
        }
        else
            showInstructions();
    }

    /// <summary>
    /// Sizes the array one shorter than the fielder list, e.g. 11 fielders give 10 entries with
    /// fieldMovement[0] on fielder[1]; initFielder receives the list index i + 1.
    /// </summary>
    void addManualFieldMovement()
    {
        GameObject tempObj = null;
        fieldMovement = new ManualFieldMovement[GroundController.instance.fielder.Count - 1];
        for (int i = 0; i < GroundController.instance.fielder.Count - 1; i++)
        {
            tempObj = GroundController.instance.fielder[i + 1] as GameObject;
            if (tempObj != null)
            {
                fieldMovement[i] = tempObj.AddComponent(typeof(ManualFieldMovement)) as ManualFieldMovement;
                fieldMovement[i].initFielder(i + 1);
            }
        }
    }

    #endregion

    #region Event Functions

    /// <summary>
    /// The buttons stay at HIDEPOS until showButtons; the delegates added here are removed in
    /// removeEventListener.
    /// </summary>
    void addEventListener()
    {
        saveBtn.transform.position = CONTROLLER.HIDEPOS;
        cancelBtn.transform.position = CONTROLLER.HIDEPOS;
        saveBtn.AddValueChangedDelegate(saveBtnClicked);
        cancelBtn.AddValueChangedDelegate(cancelBtnClicked);
    }

    /// <summary>
    /// Returns early when the index is past the array end, then tints the selected fielder's
    /// indicator yellow; the white tint for the previous selection is applied by callers.
    /// </summary>
    void rotateCamToFielder()
    {
        if (selectedFieldIndex >= fieldMovement.Length) return;
        //Calculate the angle between the point and the center of the circle
        GameObject selectedFielder = fieldMovement[selectedFieldIndex].fieldIndicator;
        float x = introCameraPivot.transform.position.x - selectedFielder.transform.position.x;
        float y = introCameraPivot.transform.position.z - selectedFielder.transform.position.z;

        float angle = (Mathf.Atan2(x, y) * RAD2DEG + 360) % 360;
        angle = angle - 300;

        if (fieldMovement[selectedFieldIndex] != null)
            fieldMovement[selectedFieldIndex].fieldIndicator.renderer.material.color = Color.yellow;
    }

    /// <summary>
    /// Reverses addEventListener and the Start flag, and stops the intro camera rendering.
    /// </summary>
    void removeEventListener()
    {
        saveBtn.RemoveValueChangedDelegate(saveBtnClicked);
        cancelBtn.RemoveValueChangedDelegate(cancelBtnClicked);
        introCamera.enabled = false;
        GameModel.instance.isShowingManualField = false;
    }

    /// <summary>
    /// Each component snaps its fielder to position before it is destroyed; the array is then
    /// emptied so later loops over fieldMovement do nothing.
    /// </summary>
    void removeManualFieldMovement()
    {
        for (int i = 0; i < fieldMovement.Length; i++)
        {
            if (fieldMovement[i] != null)
                fieldMovement[i].snapToPosition();
            Destroy(fieldMovement[i]);
        }
        fieldMovement = new ManualFieldMovement[0];
    }

    /// <summary>
    /// Counts fielders with x &gt;= 0 as off and the rest as leg. A fielder is inner if it lies in
    /// the box |x| &lt; 27.8, |z| &lt; 14.8 or within 27 of (0, 0, -14.8) or (0, 0, 14.8), and
    /// isOutCircle keeps it from being counted twice. The check fails if there are fewer than 7
    /// inner fielders in PowerPlay or fewer than 4 otherwise, or more than 4 off with a "right"
    /// batsman or more than 4 leg with a "left" one. For example, 3 inner fielders outside
    /// PowerPlay returns false.
    /// </summary>
    bool fieldRestrictionOnSide()
    {
        int leg = 0;
        int off = 0;
        bool isOutCircle = true;
        innerFielder = 0;

        for (int i = 0; i < fieldMovement.Length; i++)
        {
            // Reads each fielder object's live transform, so the check sees wherever dragging has
            // left them.
            if (fieldMovement[i].transform.position.x >= 0)
                off++;
            else
                leg++;

            //inner circle restriction
            if (fieldMovement[i].transform.position.x > -27.8f && fieldMovement[i].transform.position.x < 27.8f
                && fieldMovement[i].transform.position.z > -14.8f && fieldMovement[i].transform.position.z < 14.8f)
            {
                isOutCircle = false;
                innerFielder++;
            }

            if (Vector3.Distance(fieldMovement[i].transform.position, new Vector3(0, 0, -14.8f)) < 27)
            {
                if (isOutCircle == true)
                {
                    isOutCircle = false;
                    innerFielder++;
                }
            }

            if (Vector3.Distance(fieldMovement[i].transform.position, new Vector3(0, 0, 14.8f)) < 27)
            {
                if (isOutCircle == true)
                    innerFielder++;
            }
            // Reset for the next fielder, because the flag gates the two distance tests.
            isOutCircle = true;
        }

        int returnVal;
        if ((CONTROLLER.PowerPlay && innerFielder < 7) || (CONTROLLER.PowerPlay == false && innerFielder < 4))
            returnVal = 0;
        else if (off > 4 && GroundController.instance.currentBatsmanHand == "right")
            returnVal = 0;
        else if (leg > 4 && GroundController.instance.currentBatsmanHand == "left")
            returnVal = 0;
        else
            returnVal = 1;
        // A returnVal of 1 means every rule passed, giving true.
        return returnVal != 0;
    }

    /// <summary>
    /// Stops any camera flight still in progress, saves only for "save", and then resets each
    /// mover. resetFielder has to come before removeManualFieldMovement because it indexes
    /// fieldMovement. The second loadGroundOutField call destroys the outer area, the OutField
    /// collider is removed, the camera and HUD are restored, and PreviewScreen is told before this
    /// object is destroyed.
    /// </summary>
    public virtual void saveAndCloseManualField(string _str) //04_07_2012
    {
        if (typeof(iTween) != null)
            iTween.Stop(introCamGO);

        if (_str == "save")
            saveManualFieldPlacement();

        for (int i = 0; i < fieldMovement.Length; i++)
        {
            if (fieldMovement[i] != null)
                fieldMovement[i].resetMe();
        }

        removeEventListener();
        resetFielder();
        removeManualFieldMovement();
        GroundController.instance.ResetFielders();
        GroundController.instance.ActivateStadiumAndSkybox(false);
        loadGroundOutField();

        BoxCollider outFieldComp = outField.GetComponent(typeof(BoxCollider)) as BoxCollider;
        if (outFieldComp != null)
            Destroy(outFieldComp);
        mainCam.enabled = true;
        Scoreboard.instance.Hide(false);
        BowlingControls.instance.Hide(false);
        BowlingControls.instance.ShowBlocker();
        PreviewScreen.instance.closedManualField();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// The array has one extra slot so index i + 1 lines up with the fielder list, and slot 0 is
    /// left as a zero vector. Each spot is flattened to y = 0, and x is negated when StrikerHand is
    /// "left", so a spot at x = 20 is stored as -20. fielderChangeIndex 1 to 10 picks the
    /// GroundController array, and any other value stores nothing.
    /// </summary>
    void saveManualFieldPlacement()
    {
        Vector3[] tempVector = new Vector3[fieldMovement.Length + 1];

        for (int i = 0; i < fieldMovement.Length; i++)
        {
            Vector3 temp = fieldMovement[i].fieldSpot.transform.position;
            temp.y = 0;
            fieldMovement[i].fieldSpot.transform.position = temp;
            tempVector[i + 1] = fieldMovement[i].fieldSpot.transform.position;
            if (CONTROLLER.StrikerHand == "left")
                tempVector[i + 1].x = tempVector[i + 1].x * (-1);
        }

        if (CONTROLLER.fielderChangeIndex == 1)
            GroundController.instance.fieldRestriction1FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 2)
            GroundController.instance.fieldRestriction2FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 3)
            GroundController.instance.fieldRestriction3FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 4)
            GroundController.instance.fieldRestriction4FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 5)
            GroundController.instance.fieldRestriction5FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 6)
            GroundController.instance.fieldRestriction6FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 7)
            GroundController.instance.fieldRestriction7FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 8)
            GroundController.instance.fieldRestriction8FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 9)
            GroundController.instance.fieldRestriction9FielderPosition = tempVector;
        else if (CONTROLLER.fielderChangeIndex == 10)
            GroundController.instance.fieldRestriction10FielderPosition = tempVector;
    }

    /// <summary>
    /// Undoes the selection visuals of the current index, hiding its spot and restoring the icon's
    /// x and y scale to 1 after the pulse in Update.
    /// </summary>
    void resetFielder()
    {
        //Hiding the fieldspot
        fieldMovement[selectedFieldIndex].fieldSpot.renderer.enabled = false;

        //Icon
        Vector3 temp = PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale;
        temp.y = 1;
        PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale = temp;
        Vector3 tempa = PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale;
        tempa.x = 1;
        PreviewScreen.instance.FielderIcon[selectedFieldIndex].transform.localScale = tempa;
    }

    /// <summary>
    /// A null control does nothing. On failure the message repeats the inner-circle conditions with
    /// the innerFielder count just computed, and any other failure is from the side-count rule.
    /// </summary>
    public virtual void saveBtnClicked(IUIObject _control)
    {
        if (_control != null)
        {
            if (!fieldRestrictionOnSide())
            {
                if (CONTROLLER.PowerPlay && innerFielder < 7)
                    errorText.Text = "Only 2 fielders are allowed outside the innercircle during powerplay";
                else if (CONTROLLER.PowerPlay == false && innerFielder < 4)
                    errorText.Text = "You should have atleast 4 fielders inside the innercircle";
                else
                    errorText.Text = "Maximum 4 fielders are allowed in leg side";
            }
            else
                saveAndCloseManualField("save");
        }


    }

    /// <summary>
    /// Closes without saving, so the fielders go back through resetMe and ResetFielders.
    /// </summary>
    public virtual void cancelBtnClicked(IUIObject _control)
    {
        saveAndCloseManualField("cancel");
    }

    #endregion

    #region Intro functions

    /// <summary>
    /// Always instantiates the instruction copy. When CONTROLLER.canShowManualInst is true, placing
    /// is disabled and this page hides until closeInstructions runs; otherwise the copy is sent
    /// "closeInstructions", moved off-screen, and this page's closeInstructions runs at once.
    /// Either way the skybox is hidden.
    /// </summary>
    public virtual void showInstructions()
    {
        GameObject instCopy = Instantiate(manualFieldInstruction) as GameObject;
        instCopy.name = "ManualFieldInstructions";
        if (CONTROLLER.canShowManualInst)
        {
            if (manualFieldInstruction != null)
            {
                allowPlacing = false;
                gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
            }
        }
        else
        {
            instCopy.SendMessage("closeInstructions");
            instCopy.transform.localPosition = CONTROLLER.HIDEPOS;
            closeInstructions();
        }

        GroundController.instance.showSkyBox(false);
    }

    /// <summary>
    /// Brings the page on-screen and turns on input handling.
    /// </summary>
    public virtual void closeInstructions()
    {
        gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        allowPlacing = true;
    }

    /// <summary>
    /// Only "showButton" reveals Save and Cancel; any other string, such as "hideButton" from
    /// setManualFieldPage, leaves them hidden.
    /// </summary>
    public virtual void initManualField(string buttonStatus)
    {
        gameObject.transform.localPosition = CONTROLLER.SHOWPOS;

        if (buttonStatus == "showButton")
            showButtons();

        rotateCamToFielder();
    }

    /// <summary>
    /// The two side labels swap text depending on CONTROLLER.StrikerHand, and the PowerPlay label
    /// is filled only in PowerPlay.
    /// </summary>
    void showButtons()
    {
        saveBtn.transform.position = CONTROLLER.SHOWPOS;
        cancelBtn.transform.position = CONTROLLER.SHOWPOS;

        if (CONTROLLER.StrikerHand == "left")
        {
			offsideText.Text = "Off Side";
			legSideText.Text = "On Side";
        }
        else
        {
			offsideText.Text = "On Side";   
			legSideText.Text = "Off Side";
        }

        if (CONTROLLER.PowerPlay)
            powerPlayText.Text = "PowerPlay";

        Vector2 tempSize = new Vector2(Screen.width, Screen.height);
        // World point of the top-right screen corner. Save sits 100 in from its x and 30 up from
        // the mirrored bottom, and Cancel mirrors that on the left by negating x.
        Vector3 _tempPos = renderCamera.ScreenToWorldPoint(new Vector3(tempSize.x, tempSize.y, -0.01f));
        
        saveBtn.transform.position = new Vector3(_tempPos.x - 100, -_tempPos.y + 30, saveBtn.transform.position.z);
        cancelBtn.transform.position = new Vector3(-_tempPos.x + 100, -_tempPos.y + 30, cancelBtn.transform.position.z);
        offsideText.gameObject.transform.localPosition = new Vector3(158, offsideText.gameObject.transform.localPosition.y, offsideText.gameObject.transform.localPosition.z);
        offsideText.gameObject.transform.localPosition = new Vector3(offsideText.gameObject.transform.localPosition.x, 20, offsideText.gameObject.transform.localPosition.z); 

        legSideText.gameObject.transform.localPosition = new Vector3(-277, legSideText.gameObject.transform.localPosition.y, legSideText.gameObject.transform.localPosition.z);
        legSideText.gameObject.transform.localPosition = new Vector3(legSideText.gameObject.transform.localPosition.x, 20, legSideText.gameObject.transform.localPosition.z);
        allowPlacing = true;

        // Lifts each spot to y = 0.2 before activating its mover; saveManualFieldPlacement puts
        // spots back to y = 0.
        for (int i = 0; i < fieldMovement.Length; i++)
        {
            if (fieldMovement[i] != null)
            {
                Vector3 temp = fieldMovement[i].fieldSpot.transform.position;
                temp.y = .2f;
                fieldMovement[i].fieldSpot.transform.position = temp;
                fieldMovement[i].activateMe();
            }
        }
    }

    /// <summary>
    /// Zoom input: two moving touches on Android, iPhone or WP8, and the scroll wheel elsewhere.
    /// </summary>
    void checkZoom()
    {
        //For mobile devices
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
            || Application.platform == RuntimePlatform.WP8Player)
        {
            //Check if there are two fingers on screen
            if (Input.touchCount == 2)
            {
                //Store both touches.
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // Check if both touches are moving
                if (touchZero.phase == TouchPhase.Moved && touchOne.phase == TouchPhase.Moved)
                {
                    //Find the distance vector between the touches now and in the previous frame.
                    Vector2 oldTouchZeroPos = touchZero.position - touchOne.position;
                    // oldTouchZeroPos holds the current separation and this holds last frame's,
                    // rebuilt by subtracting each touch's deltaPosition.
                    Vector2 oldTouchOnePos = touchZero.position - touchZero.deltaPosition - (touchOne.position - touchOne.deltaPosition);

                    //Find the magnitude of the vector (the distance) between the touches in each frame.
                    float deltaDistance = oldTouchZeroPos.magnitude - oldTouchOnePos.magnitude;

                    //fingers are moving, compare the magnitudes of the previous positions with current
                    if (deltaDistance > 2)
                        PinchedFuntion(1);
                    // Movements of 2 pixels or less either way are ignored. Fingers 100 apart that
                    // were 95 apart give +5, which zooms in.
                    if (deltaDistance < -2)
                        PinchedFuntion(2);
                }
            }
        }
        else
        //For PC
        {
            if (Input.GetAxis("Mouse ScrollWheel") > 0)
                PinchedFuntion(1);
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
                PinchedFuntion(2);
        }
    }

    /// <summary>
    /// Each call changes the intro camera FOV by 1, clamped between 25 and the starting 60.
    /// </summary>
    void PinchedFuntion(int val)
    {
        if (val == 1) //pinch in(zoom in)
        {
            introCamera.fieldOfView = introCamera.fieldOfView - 1;
            if (introCamera.fieldOfView <= 25)
                introCamera.fieldOfView = 25;
        }
        else if (val == 2) //pinch out(zoom out)
        {
            introCamera.fieldOfView = introCamera.fieldOfView + 1;
            if (introCamera.fieldOfView >= 60)
                introCamera.fieldOfView = 60;
        }
    }

    /// <summary>
    /// A press on a fielder selects it and clears the tap counter. A press elsewhere starts a tap
    /// timer, and a second such press within 0.4 s shows the selected spot and passes the pointer
    /// to fieldSpotSelected. While held, the drag is turned into a yaw angle through scrollRatio;
    /// after release touchDelta is clamped to ±0.5 and eased toward zero by Time.deltaTime.
    /// </summary>
    void checkInput()
    {
        string fnStr = string.Empty;

        if (Input.GetMouseButtonDown(0))
        {
            inputPos = Input.mousePosition; //Storing the initial touch position
            int _index = checkFielderSelect(Input.mousePosition);

            if (_index != -1)
            {
                inputCount = 0;
                inputTime = 0;
                fnStr = "fielderSelected";

                if (_index != selectedFieldIndex && _index != -1) //if selecting other fielder
                    fieldMovement[selectedFieldIndex].fieldIndicator.renderer.material.color = Color.white;
            }

            if (inputCount == 1)
            {
                if (Time.realtimeSinceStartup - inputTime < 0.4f)
                {
                    inputCount = 0;
                    inputTime = 0;

                    fieldMovement[selectedFieldIndex].fieldSpot.renderer.enabled = true;
                    fnStr = "moveFielder";
                }
                else
                {
                    inputCount = 1;
                    inputTime = Time.realtimeSinceStartup;
                }
            }
            else if (fnStr == string.Empty)
            {
                inputCount = 1;
                inputTime = Time.realtimeSinceStartup;
            }

            if (fnStr == "fielderSelected")
            {
                if (_index != selectedFieldIndex && _index != -1)
                {
                    resetFielder();
                    selectedFieldIndex = _index;
                    rotateCamToFielder();
                }
            }
            else if (fnStr == "moveFielder")
                fieldSpotSelected(Input.mousePosition);
        }


        //Handling the dragging
        float angle = introCameraPivot.transform.eulerAngles.y;
        if (Input.GetMouseButton(0))
        {
            touchDelta = Input.mousePosition.x - inputPos.x; //distance dragged
            angle = angle + (touchDelta * scrollRatio);

            inputPos = Input.mousePosition; //Storing the New Value
        }
        else
        {
            if (touchDelta != 0)
            {
                if (touchDelta < -0.5f)
                    touchDelta = -0.5f;
                else if (touchDelta > -0.5f && touchDelta <= -0.1f)
                    touchDelta += 0.5f * Time.deltaTime;
                else if (touchDelta < -0.01f)
                    touchDelta += 0.05f * Time.deltaTime;
            }

            if (touchDelta != 0)
            {
                if (touchDelta > 0.5f)
                    touchDelta = 0.5f;
                else if (touchDelta < 0.5f && touchDelta >= 0.1f)
                    touchDelta -= 0.5f * Time.deltaTime;
                else if (touchDelta > 0.001f)
                    touchDelta -= 0.05f * Time.deltaTime;
            }

            angle = angle + touchDelta;
        }
    }

    /// <summary>
    /// Raycasts from the current mouse position and returns the first of fielder[1] to fielder[9]
    /// within 8 units of the hit, shifted down by one to index fieldMovement, or -1 if there is
    /// none. A miss tests from the origin.
    /// </summary>
    int checkFielderSelect(Vector2 _pos)
    {
        int returnVal = -1;

        Ray cameraRay = introCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit cameraRayhit = new RaycastHit();

        //Ignore layer 8
        int mask = 1 << 8;
        mask = ~mask;
        Vector3 thePosition = new Vector3(0, 0, 0);

        if (Physics.Raycast(cameraRay, out cameraRayhit, 1000, mask))
        {
            thePosition.x = cameraRayhit.point.x;
            thePosition.z = cameraRayhit.point.z;
        }

        for (int i = 1; i < 10; i++) //ignoring the bowler
        {
            const int radius = 8;
            GameObject tempFielder = GroundController.instance.fielder[i] as GameObject;
            if (Vector3.Distance(thePosition, tempFielder.transform.position) < radius)
            {
                returnVal = i - 1;
                break;
            }
        }

        return returnVal;
    }

    /// <summary>
    /// Clears the error text, then the first failing rule sets the message and blocks the move:
    /// more than 66 from the origin, within 3 of (24, 0, 8.8), |x| &lt; 2.9, or within 4 of any of
    /// fielder[1] to fielder[9] other than the selected one. For example, (2, 0, 30) fails the
    /// central strip rule. Only a position that passes every rule reaches initMovement.
    /// </summary>
    void fieldSpotSelected(Vector3 _pos)
    {
        errorText.Text = string.Empty;

        //boundary restriction
        if (Vector3.Distance(new Vector3(0, 0, 0), _pos) > 66)
            errorText.Text = "Your fielder is too close to the boundary line";//modified radius from 67 to 66 to restrict fielders placed very near to the boundary. 21-02-2012
        //umpire restriction
        else if (Vector3.Distance(_pos, new Vector3(24, 0, 8.8f)) < 3)
            errorText.Text = "You cannot place your fielder in the Leg umpire position";
        //centrestrip restriction
        else if (_pos.x > -2.9f && _pos.x < 2.9f)
            errorText.Text = "You cannot place your fielder in the central strip";
        //other fielder restriction
        else
        {
            GameObject tempFielder = null;
            for (int i = 1; i < 10; i++)
            {
                // Skips the fielder being moved, whose list index is selectedFieldIndex + 1.
                if (i == selectedFieldIndex + 1)
                    continue;
                 tempFielder = GroundController.instance.fielder[i] as GameObject;
                if (Vector3.Distance(_pos, tempFielder.transform.position) < 4)
                {
                    errorText.Text = "You cannot place a fielder too close to another fielder";
                    return;
                }
            }
            if (fieldMovement[selectedFieldIndex] != null)
                fieldMovement[selectedFieldIndex].initMovement(_pos);
        }
    }

    #endregion
}	
