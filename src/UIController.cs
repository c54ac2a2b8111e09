/*
 * Drives the menu scene (build index 0) and the match scene (build index 1) of a board game for up
 * to four players. Awake stores the first instance in a static field, which the static helpers
 * use. Start computes a screen scale and calls init, which wires whichever scene is loaded. Panels
 * open and close through showUIElemets and hideUIElemets, which take an int cast to UIElements and
 * mostly slide panels with iTween. On the menu, mouse clicks are raycast to pick a dice or to name
 * each player in turn, and the picks go into GameManager's shared arrays before a scene is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; later instances leave it as it is. ShowPopUpMsg and
    /// ShowLotteryPanel read it directly, so a UIController must have woken before they are called.
    /// </summary>
    public static UIController instance = null;

    private void Awake()
    {
        // A target of -1 lets the platform's default frame rate apply.
        Application.targetFrameRate = -1;
        //Init object
        if (instance == null)
        {
            instance = this;
        }
    }
    #region Public Fiels

    [Header("GameUI")]
    public GameObject pausePanel;
    public GameObject gameCompletePanel;
    public GameObject resumeButton;
    public GameObject saveButton;
    public GameObject scorePanel;
    public GameObject scoreCell;
    public GameObject levelCell;
    public GameObject inputPanel;
    public GameObject aboutPanel;
    public GameObject loadingPanel;
    public GameObject helpPanel;
    public GameObject playerSelectionPanel;
    public GameObject trapUnlockPanel;
    public GameObject antiVenomPanel;
    public GameObject diceSelectionPanel;
    public GameObject playerNamePanel;
    public GameObject entryMenuPanel;
    public GameObject topPanel;
    public GameObject levelSelectionPanel;
    public GameObject instructionPanel;
    public Transform[] gameScoreCells;
    public InputField[] inputFields;
    public Text gemText;
    public Text popupText;
    public Text msgText;
    public Image soundBtnImage;
    public Image playerButtonImage;
    public Sprite[] soundSprite;
    public Sprite[] playerSprite;
    public Sprite[] levelSprite;
    public Transform playerHolder ;
    /// <summary>
    /// Gem total currently on screen. updateUIElements tweens the gem text from this value to
    /// GameManager.GemCount and then stores the new total here.
    /// </summary>
    private int prevGemCount;

    [Header("Offer")]
    public GameObject lotteryPanel;
    public Image lotteryImage;
    public Sprite[] lotterySprites;

    [Header("Other")]
    public GameObject dices;
    public GameObject bottomPanel;
    public GameObject characters;
    public GameObject currentCharacter;
    /// <summary>
    /// Holds the first four children of characters. It is filled only on the menu scene in init,
    /// and later code indexes slots 0 to 3, so characters needs at least four children.
    /// </summary>
    GameObject[] characterArray = new GameObject[4];
    private GameController _gameController;
    /// <summary>
    /// The dice copy placed in front of the camera after a pick. A new pick destroys the old copy
    /// first, so at most one exists.
    /// </summary>
    private GameObject selectedDice;
    /// <summary>
    /// Index of the next player slot to fill while characters are picked. EnablePlayerSelection
    /// resets it and setPlayerNames advances it.
    /// </summary>
    private int currentPlayerSelectionCount;
    /// <summary>
    /// Screen size divided by the CanvasScaler reference resolution. Pixel offsets in the slide
    /// tweens are multiplied by it; a 1920-wide screen with a 1280 reference gives x = 1.5.
    /// </summary>
    private Vector2 scaleFactor;
    /// <summary>
    /// Cleared while the name panel is open, so Update ignores clicks until setPlayerNames sets it
    /// again.
    /// </summary>
    private bool rayCastTargetEnabled = true;

    #endregion

    #region Sound

    [Header("SFX")]
    public AudioClip button;
    public AudioClip fail;
    public AudioClip success;
    private AudioSource[] audioSources;
    /// <summary>
    /// Passed to playOneShotSound as an int and cast back there.
    /// </summary>
    public enum SoundID { button, fail, success }

    #endregion

    #region Unity Function

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //ScaleFactorCalculation
        scaleFactor = new Vector2(Screen.width / GetComponent<CanvasScaler>().referenceResolution.x, Screen.height / GetComponent<CanvasScaler>().referenceResolution.y);

        init();
        // Seeds the starting value of the first gem counter tween.
        prevGemCount = GameManager.GemCount;
    }

    /// <summary>
    /// Callers pass these values as ints, and each int is the value's position in this list.
    /// Inserting a name shifts every later code, including any raw number sent by a caller. Each
    /// method below handles only some values, and a code without a case does nothing.
    /// </summary>
    public enum UIElements
    {
        pausePanel, gameOverPanel, gameCompletePanel,
        scorePanel, inputPanel, aboutPanel, loadingPanel,
        indicator, currentPosText, currentPosCell, helpPanel,
        playerSelectionPanel, trapUnlockPanel, antiVenomPanel, gemText, diceSelectionPanel, bottomPanel, msgText, playerNamePanel, entryMenuPanel, topPanel,
        levelSelectionPanel, instructionPanel
    }
    /// <summary>
    /// Build index 1 finds the GameController by tag and fills the score labels. Any other index
    /// treats this object as the menu: it takes GameController from itself, hides the four preset
    /// characters, builds one level button per MapManager level and loads the default names. Both
    /// branches then apply the mute setting to this object's AudioSources and to the sound button
    /// sprite.
    /// </summary>
    public void init()
    {

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // Updates the environment lighting for the scene that was just loaded.
            DynamicGI.UpdateEnvironment ();
            _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
            // Lights the marker of the current turn's score cell, so GameController.currentTurn
            // must already be a valid cell index.
            showUIElemets((int)UIElements.indicator);
            for (int i = 0; i < _gameController.numOfPlayer(); i++)
            {
				// Child 2 of each score cell is its label, and a new game shows every player at 0.
				gameScoreCells[i].GetChild(2).GetComponent<Text>().text = GameManager.names[i] + " : 0";

                if (GameManager.resumeGame)
                {
                    // The stored position is zero-based, so a saved 4 is shown as 5.
                    int prevpos = SessionManager.playerProfiles[i].position + 1;
                    print("pos " + prevpos);
                    gameScoreCells[i].GetChild(2).GetComponent<Text>().text = SessionManager.playerProfiles[i].name + " : " + prevpos;
                }
            }
        }
        else
        {
            _gameController = GetComponent<GameController>();
			// Resume is offered only when SessionManager.sessionData is true.
			resumeButton.SetActive(SessionManager.sessionData);
            //Predefined player entry
            for (int i = 0; i < 4; i++)
            {
                // Characters start inert. The collider is off so raycasts miss them, and the
                // marker image and name label stay hidden until EnablePlayerSelection.
                characterArray[i] = characters.transform.GetChild(i).gameObject;
                characterArray[i].GetComponent<BoxCollider>().enabled = false;
                characterArray[i].GetComponentInChildren<Image>().enabled = false;
                characterArray[i].GetComponentInChildren<Text>().enabled = false;
            }
				
            //Level Selection
            Transform levelPanel= levelSelectionPanel.transform.GetChild(0).GetChild(1);
            // Clones levelCell once per level. levelSprite needs at least as many entries as
            // MapManager.levelDataList.
            for (int i = 0; i < MapManager.levelDataList.Count; i++)
            {
                Transform levelCellRef = Instantiate(levelCell, levelPanel).transform;
                levelCellRef.GetChild(1).GetChild(0).GetComponent<Text>().text = MapManager.levelDataList[i].levelName;
                // Shows the map's two dimensions, so a [10,8] map reads "10 X 8".
                levelCellRef.GetChild(1).GetChild(1).GetComponent<Text>().text = MapManager.levelDataList[i].map.GetLength(0) + " X " + MapManager.levelDataList[i].map.GetLength(1) ;
                levelCellRef.GetChild(1).GetChild(2).GetComponent<Text>().text = MapManager.levelDataList[i].numberOfCells.ToString();
                levelCellRef.GetChild(0).GetComponent<Image>().sprite = levelSprite[i];
                // Copies i per pass, because a for loop's variable is shared by every lambda.
                // Without this copy, every button would send the final count instead of its own
                // index.
                int levelId = i;
                levelCellRef.GetComponent<Button>().onClick.AddListener(() => { _gameController.SetLevel(levelId); });
                // Instantiate keeps the template's active state, so each clone is switched on
                // here.
                levelCellRef.gameObject.SetActive(true);
            }

            LoadDefaultPlayerNames();

            // Parks the level list half a screen below the origin, off screen. showUIElemets later
            // slides it up to Screen.height / 2.
            levelSelectionPanel.transform.GetChild(0).position = new Vector3(levelSelectionPanel.transform.GetChild(0).position.x, -Screen.height / 2);
        }

        //Sound AudioSource Assigning
        audioSources = GetComponents<AudioSource>();
        // The mute flag lives in GameManager, so it outlasts scene loads and each scene reapplies
        // it here.
        foreach (AudioSource audioSource in audioSources) 
        {
            audioSource.mute = GameManager.isMute;
        }
        //Sound Button Assigning
        soundBtnImage.sprite = (GameManager.isMute ? soundSprite [0] : soundSprite [1]);
    }

    /// <summary>
    /// Escape quits on the menu and pauses the match unless GameController.isGameOver is set. On
    /// the menu, a left click casts a 30-unit ray from the main camera to pick objects tagged
    /// RaycastTarget.
    /// </summary>
    void Update()
    {
        //Pause
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                Application.Quit();
            }
            else if (SceneManager.GetActiveScene().buildIndex == 1 && !GameController.isGameOver)
            {
                _gameController.GamePause();
            }
        }

        //Touch Controoler For DIce Selection
        if (SceneManager.GetActiveScene().buildIndex == 0 && Input.GetMouseButtonDown(0) && rayCastTargetEnabled ) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Draws only in the editor's Scene view and has no effect on the pick.
            Debug.DrawRay (ray.origin, ray.direction * 30, Color.yellow);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 30f)) {
				if(hit.collider.tag == "RaycastTarget" ){
					// Pickable object names must look like "Dice_<n>" or "Character_<n>". The part
					// after the underscore, less a clone's "(Clone)", is parsed as an int, so a name
					// without an integer suffix throws.
					string[] objName = hit.collider.name.Split ('_');
					if(objName[0] == "Dice"){
                        GameManager.selectedDice = int.Parse(objName[1].Replace("(Clone)", ""));
						hideUIElemets ((int)UIElements.diceSelectionPanel);
						if(selectedDice)
							Destroy (selectedDice);
						// The copy keeps the RaycastTarget tag, and its name becomes e.g.
						// "Dice_3(Clone)". Clicking it again still parses to 3 through the Replace
						// above.
						selectedDice = Instantiate (hit.collider.gameObject, new Vector3 (0f, 6f, 6f), Quaternion.identity);
                        // The added Rigidbody makes the copy fall from (0, 6, 6) under physics,
                        // with its Animation switched off.
                        selectedDice.AddComponent<Rigidbody> ();
						selectedDice.GetComponent<Animation>().enabled = false;
						selectedDice.transform.eulerAngles =new Vector3(-32f,70f,-65f);
						selectedDice.transform.localScale = new Vector3(1f,1f,1f);
					}
					else if(objName[0] =="Character"){
						
						// The clicked character loses its collider and marker, so it cannot be
						// picked twice in one round.
						GameObject selectedCharacter = hit.collider.gameObject;
                        selectedCharacter.GetComponent<BoxCollider>().enabled = false;
                        selectedCharacter.GetComponentInChildren<Image>().enabled = false ;
						currentCharacter = selectedCharacter;
						// In PlayMode.One only the first pick asks for a name. Every later pick is named
						// "Comp" straight away.
						if(GameManager.playMode == PlayMode.One && currentPlayerSelectionCount > 0 ){
							setPlayerNames("Comp");
						}
						else{
							// Opens the name entry panel and blocks further picks until
							// setPlayerNames runs.
							showUIElemets ((int)UIElements.playerNamePanel);
                            rayCastTargetEnabled = false;
						}
					}

				}
			}	
		}
	}

    #endregion

    #region UI Handeler

    /// <summary>
    /// Opens one element by its code. Most menus slide their first child to Screen.height / 2 with
    /// a 0.5 s delay and easeOutBack. Full-screen menus also hide bottomPanel and topPanel so the
    /// bars slide away.
    /// </summary>
    public void showUIElemets(int _UIElements)
    {
        switch ((UIElements)_UIElements)
        {
            case UIElements.pausePanel:
                playOneShotSound((int)SoundID.button);
                pausePanel.SetActive(true);
                // The save button is shown only when GameController.isSaveAvailable returns true.
                saveButton.SetActive(GameController.isSaveAvailable());
                break;
            case UIElements.gameCompletePanel:
                playOneShotSound((int)SoundID.success);
                // Builds the ranking rows before the completion panel appears.
                showUIElemets((int)UIElements.scorePanel);
                gameCompletePanel.SetActive(true);
                break;
            // Hides all four input rows (the parents of the fields), then shows one per player:
            // One shows 1 row, Two shows 2, Three shows 3 and Four shows 4.
            case UIElements.inputPanel:
                //Close predefined panel
                for (int i = 0; i < 4; i++)
                {
                    inputFields[i].transform.parent.gameObject.SetActive(false);
                }
                //Open according to playmode and number of player
                if (GameManager.playMode == PlayMode.One)
                {
                    inputFields[0].transform.parent.gameObject.SetActive(true);
                }
                else if (GameManager.playMode == PlayMode.Two)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        inputFields[i].transform.parent.gameObject.SetActive(true);
                    }
                }
                else if (GameManager.playMode == PlayMode.Three)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        inputFields[i].transform.parent.gameObject.SetActive(true);
                    }
                }
                else if (GameManager.playMode == PlayMode.Four)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        inputFields[i].transform.parent.gameObject.SetActive(true);
                    }
                }
                inputPanel.SetActive(true); 
                break;
            case UIElements.indicator:
                // Turns off every cell's child 3 marker, then turns on the current turn's marker,
                // so a single marker stays lit.
                foreach (Transform cell in gameScoreCells)
                {
                    cell.GetChild(3).gameObject.SetActive(false);
                }
                gameScoreCells[GameController.currentTurn].GetChild(3).gameObject.SetActive(true);
                break;
            case UIElements.currentPosCell:
                // Shows the first numOfPlayer cells and hides the rest; with 3 players and 4
                // cells, cell 3 stays hidden.
                for (int i = 0; i < gameScoreCells.Length; i++)
                {
                    gameScoreCells[i].gameObject.SetActive(false);
                    if (i < _gameController.numOfPlayer())
                    {
                        gameScoreCells[i].gameObject.SetActive(true);
                    }
                }
                break;
            case UIElements.scorePanel:
                playOneShotSound((int)SoundID.button);
                // Takes the first numOfPlayer children of playerHolder, sorts them by ascending
                // completionOrder and adds one row per player with a rank and a name. Rows are
                // appended on every call and are not removed here.
                List<CharecterMovement> characterMovementList = new List<CharecterMovement>();
                for (int i = 0; i < _gameController.numOfPlayer(); i++)
                {
                    characterMovementList.Add(playerHolder.GetChild(i).GetComponent<CharecterMovement>());
                }
                // LINQ OrderBy is stable, so players with equal completionOrder keep their
                // playerHolder order.
                characterMovementList = characterMovementList.OrderBy(o => o.completionOrder).ToList();

                for (int i = 0; i < characterMovementList.Count; i++)
                {
                    GameObject obj = Instantiate(scoreCell, scorePanel.transform);
                    obj.transform.localScale = new Vector3(1f, 1f, 1f);
					// The player with the lowest completionOrder gets "1st", the next "2nd", and
					// so on.
					obj.transform.GetChild (1).GetComponent<Text> ().text = ToOrdinal(i+1);
                    obj.transform.GetChild(2).GetComponent<Text>().text = characterMovementList[i].playerName;
                }
                break;
            case UIElements.aboutPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(aboutPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(helpPanel.transform.GetChild(0).position.x, Screen.height / 2), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                hideUIElemets((int)UIElements.bottomPanel);
                hideUIElemets((int)UIElements.topPanel);
                break;
            case UIElements.loadingPanel:
                playOneShotSound((int)SoundID.button);
                // Does nothing when no loading panel is assigned in this scene.
                if (loadingPanel)
                {
                    loadingPanel.SetActive(true);
                }
                break;
            case UIElements.helpPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(helpPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(helpPanel.transform.GetChild(0).position.x, Screen.height / 2), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                hideUIElemets((int)UIElements.bottomPanel);
                hideUIElemets((int)UIElements.topPanel);
                break;
            case UIElements.instructionPanel:
                instructionPanel.SetActive(true);
                break;
            case UIElements.playerSelectionPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(playerSelectionPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(playerSelectionPanel.transform.GetChild(0).position.x, Screen.height / 2), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                hideUIElemets((int)UIElements.bottomPanel);
                hideUIElemets((int)UIElements.topPanel);
                break;
            case UIElements.diceSelectionPanel:
                playOneShotSound((int)SoundID.button);
                // Shows the prompt, clears both bars and slides the dice group to x = -4. Hiding
                // moves it back to x = -10.
                msgText.text = "Select dice";
                showUIElemets((int)UIElements.msgText);
                hideUIElemets((int)UIElements.bottomPanel);
                hideUIElemets((int)UIElements.topPanel);
                iTween.MoveTo(dices, iTween.Hash("position", new Vector3(-4f, 0.1f, 0), "delay", 0.5f, "time", 0.75f, "easetype", iTween.EaseType.easeOutBack));
                break;
            case UIElements.trapUnlockPanel:
                // The panel shows only when both it and its parent are active.
                trapUnlockPanel.SetActive(true);
                trapUnlockPanel.transform.parent.gameObject.SetActive(true);
                break;
            case UIElements.antiVenomPanel:
                antiVenomPanel.SetActive(true);
                antiVenomPanel.transform.parent.gameObject.SetActive(true);
                break;
            case UIElements.gemText:
                gemText.transform.parent.gameObject.SetActive(true);
                break;
            case UIElements.bottomPanel:
                // The offset is relative to the bar's current position, so each show undoes the
                // 250 scaled-pixel drop of one hide.
                iTween.MoveTo(bottomPanel, iTween.Hash("position",  new Vector3(bottomPanel.transform.position.x , bottomPanel.transform.position.y+250 * scaleFactor.y, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                break;
            case UIElements.topPanel:
                iTween.MoveTo(topPanel, iTween.Hash("position", new Vector3(topPanel.transform.position.x , topPanel.transform.position.y - 250 * scaleFactor.y, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                break;
            case UIElements.msgText:
                msgText.gameObject.SetActive(true);
                // MoveFrom starts the text 250 pixels lower and tweens it back to where it sits
                // now.
                iTween.MoveFrom(msgText.gameObject, iTween.Hash("position", new Vector3( msgText.transform.position.x , msgText.transform.position.y - 250), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                break;
            case UIElements.playerNamePanel:
                playOneShotSound((int)SoundID.button);
                // Stops 150 scaled pixels below the screen centre, with no delay, so the panel
                // appears right after the pick.
                iTween.MoveTo(playerNamePanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(playerNamePanel.transform.GetChild(0).position.x, Screen.height / 2 - 150 * scaleFactor.y), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                break;
            case UIElements.entryMenuPanel:
                playOneShotSound((int)SoundID.button);
                // Slides sideways to x = 200 scaled pixels; hiding sends it to x = -100 scaled
                // pixels.
                iTween.MoveTo(entryMenuPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(200 * scaleFactor.x, entryMenuPanel.transform.GetChild(0).position.y), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                hideUIElemets((int)UIElements.bottomPanel);
                hideUIElemets((int)UIElements.topPanel);
                break;
            case UIElements.levelSelectionPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(levelSelectionPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(playerSelectionPanel.transform.GetChild(0).position.x, Screen.height / 2), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                hideUIElemets((int)UIElements.bottomPanel);
                hideUIElemets((int)UIElements.topPanel);
                break;
        }
    }

    /// <summary>
    /// Reverses showUIElemets. Menus slide to -Screen.height / 2 with easeInBack and no delay, and
    /// closing a full-screen menu brings both bars back.
    /// </summary>
    public void hideUIElemets(int _UIElements)
    {
        switch ((UIElements)_UIElements)
        {
            case UIElements.pausePanel:
                playOneShotSound((int)SoundID.button);
                pausePanel.SetActive(false);
                break;
            case UIElements.gameCompletePanel:
                gameCompletePanel.SetActive(false);
                break;
            case UIElements.inputPanel:
                inputPanel.SetActive(false);
                break;
            case UIElements.scorePanel:
                // Hides the score panel's grandparent container, and the rows it holds stay in
                // place.
                scorePanel.transform.parent.parent.gameObject.SetActive(false);
                break;
            case UIElements.aboutPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(aboutPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(helpPanel.transform.GetChild(0).position.x, -Screen.height / 2), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                showUIElemets((int)UIElements.bottomPanel);
                showUIElemets((int)UIElements.topPanel);
                break;
            case UIElements.loadingPanel:
                playOneShotSound((int)SoundID.button);
                if (loadingPanel)
                {
                    loadingPanel.SetActive(false);
                }
                break;
            case UIElements.helpPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(helpPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(helpPanel.transform.GetChild(0).position.x, -Screen.height / 2), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                showUIElemets((int)UIElements.bottomPanel);
                showUIElemets((int)UIElements.topPanel);
                break;
            case UIElements.instructionPanel:
                instructionPanel.SetActive(false);
                break;
            case UIElements.playerSelectionPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(playerSelectionPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(playerSelectionPanel.transform.GetChild(0).position.x, -Screen.height / 2), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                showUIElemets((int)UIElements.bottomPanel);
                showUIElemets((int)UIElements.topPanel);

                // Indexes playerSprite by the PlayMode's int value, so the array needs one sprite
                // per mode in enum order.
                playerButtonImage.GetComponentInChildren<Image>().sprite = playerSprite[(int)GameManager.playMode];
                // Reapplies the default names and resizes selectedCharacterIDs to the current
                // numOfPlayer.
                LoadDefaultPlayerNames();
                break;
            case UIElements.diceSelectionPanel:
                playOneShotSound((int)SoundID.button);
                showUIElemets((int)UIElements.bottomPanel);
                showUIElemets((int)UIElements.topPanel);
                hideUIElemets((int)UIElements.msgText);
                iTween.MoveTo(dices, iTween.Hash("position", new Vector3(-10f, 0.1f, 0), "time", 0.75f, "easetype", iTween.EaseType.easeInBack));
                break;
            case UIElements.trapUnlockPanel:
                trapUnlockPanel.SetActive(false);
                trapUnlockPanel.transform.parent.gameObject.SetActive(false);
                break;
            case UIElements.antiVenomPanel:
                if (antiVenomPanel == null)
                {
                    print("null");
                    antiVenomPanel = GameObject.Find("Anti Venom");
                }
                print(antiVenomPanel.name);
                print(antiVenomPanel.transform.parent.gameObject.name);
                antiVenomPanel.SetActive(false);
                antiVenomPanel.transform.parent.gameObject.SetActive(false);
                break;
            case UIElements.bottomPanel:
                iTween.MoveTo(bottomPanel, iTween.Hash("position", new Vector3(bottomPanel.transform.position.x, bottomPanel.transform.position.y - 250 * scaleFactor.y), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                break;
            case UIElements.topPanel:
                iTween.MoveTo(topPanel, iTween.Hash("position", new Vector3(topPanel.transform.position.x, topPanel.transform.position.y + 250 * scaleFactor.y), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                break;
            case UIElements.msgText:
                msgText.gameObject.SetActive(false);
                break;
            case UIElements.playerNamePanel:
                playOneShotSound((int)SoundID.button);
                // Exits above the top edge, 200 scaled pixels past Screen.height.
                iTween.MoveTo(playerNamePanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(playerSelectionPanel.transform.GetChild(0).position.x, Screen.height + 200 * scaleFactor.y), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                break;
            case UIElements.entryMenuPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(entryMenuPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(-100 * scaleFactor.x, entryMenuPanel.transform.GetChild(0).position.y), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                showUIElemets((int)UIElements.bottomPanel);
                showUIElemets((int)UIElements.topPanel);
                break;
            case UIElements.levelSelectionPanel:
                playOneShotSound((int)SoundID.button);
                iTween.MoveTo(levelSelectionPanel.transform.GetChild(0).gameObject, iTween.Hash("position", new Vector3(levelSelectionPanel.transform.GetChild(0).position.x, - Screen.height / 2), "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
                showUIElemets((int)UIElements.bottomPanel);
                showUIElemets((int)UIElements.topPanel);
                break;
        }
    }

    /// <summary>
    /// currentPosText writes _value into the current turn's label. gemText ignores _value and
    /// counts up from the last shown total to GameManager.GemCount.
    /// </summary>
    public void updateUIElements(int _value, int _UIElements)
    {
        switch ((UIElements)_UIElements)
        {
            case UIElements.currentPosText:
                gameScoreCells[GameController.currentTurn].GetChild(2).GetComponent<Text>().text = GameManager.names[GameController.currentTurn] + ": " + _value;
                break;
            case UIElements.gemText:
                // iTween calls ValueToTweenEventUpdate by name on this object every frame with the
                // interpolated value.
                iTween.ValueTo(gameObject, iTween.Hash("from", prevGemCount, "to", GameManager.GemCount, "time", 0.5f, "onupdatetarget", gameObject, "onupdate", "ValueToTweenEventUpdate"));
                // Stored right away, so the next tween starts from this total even while this one
                // is still running.
                prevGemCount = GameManager.GemCount;
                GameObject particle = gemText.transform.parent.Find("Gem Effect Image").gameObject;
                // Toggling the effect off and then on makes it go through enabling again, even
                // when it was already active.
                particle.SetActive(false);
                particle.SetActive(true);

                break;
        }
    }

    /// <summary>
    /// Opens the trap-unlock or anti-venom alert and slides it up 200 pixels into place over 0.3 s.
    /// It then drains the alert's Timer Bar fill from 1 to 0 over timeInSec through tweenUpdate.
    /// Other codes do nothing.
    /// </summary>
    public void showAlertPanel(int _UIElements, float timeInSec)
    {
        switch ((UIElements)_UIElements)
        {
            case UIElements.trapUnlockPanel:
                trapUnlockPanel.SetActive(true);
                trapUnlockPanel.transform.parent.gameObject.SetActive(true);
                // The gem option is hidden for every mode except PlayMode.One, and only when a "Gem
                // Button" is active in the scene at that moment, since GameObject.Find only sees
                // active objects.
                if (GameObject.Find("Gem Button") && GameManager.playMode != PlayMode.One)
                {
                    GameObject.Find("Gem Button").SetActive(false);
                }
                if (GameObject.Find("View advert Button"))
                {
                    // The advert button is shown only when a rewarded ad is available.
                    GameObject.Find("View advert Button").SetActive(MasterAdsController.isRewardAdAvailable);
                }
                iTween.MoveFrom(trapUnlockPanel, new Vector3(trapUnlockPanel.transform.position.x, trapUnlockPanel.transform.position.y - 200), 0.3f);

                // imageFillRef is shared, so opening a second alert sends any running countdown to
                // the new bar.
                imageFillRef = trapUnlockPanel.transform.Find("Timer").Find("Timer Bar").GetComponent<Image>();
                // With timeInSec set to 10, the fill reads 0.5 after five seconds.
                iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", timeInSec, "onupdatetarget", gameObject, "onupdate", "tweenUpdate"));
                break;
            case UIElements.antiVenomPanel:
                antiVenomPanel.SetActive(true);
                antiVenomPanel.transform.parent.gameObject.SetActive(true);
                if (GameObject.Find("Gem Button") && GameManager.playMode != PlayMode.One)
                {
                    GameObject.Find("Gem Button").SetActive(false);
                }
                if (GameObject.Find("View advert Button"))
                {
                    GameObject.Find("View advert Button").SetActive(MasterAdsController.isRewardAdAvailable);
                }
                iTween.MoveFrom(antiVenomPanel, new Vector3(antiVenomPanel.transform.position.x, antiVenomPanel.transform.position.y - 200), 0.3f);

                imageFillRef = antiVenomPanel.transform.Find("Timer").Find("Timer Bar").GetComponent<Image>();
                iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", timeInSec, "onupdatetarget", gameObject, "onupdate", "tweenUpdate"));
                break;
        }
    }

    /// <summary>
    /// The bar that the countdown tween currently writes to.
    /// </summary>
    Image imageFillRef;

    void tweenUpdate(float fill)
    {
        imageFillRef.fillAmount = fill;
    }

    void ValueToTweenEventUpdate(int value)
    {
        gemText.text = value.ToString();
    }

    /// <summary>
    /// Deactivating and then activating the text makes it go through enabling again, even when it
    /// is already showing.
    /// </summary>
    public static void ShowPopUpMsg(string massage = "This is a massage")
    {
        instance.popupText.text = massage;
        instance.popupText.gameObject.SetActive(false);
        instance.popupText.gameObject.SetActive(true);
    }

    /// <summary>
    /// A coroutine that callers must start with StartCoroutine. It sets isGameHalt and scales the
    /// panel to 1.1 over 0.25 s. It shows the sprite whose asset name equals the Lottery value's
    /// name, waits offerTimeOutInSec, shrinks the panel to zero over one second, then clears the
    /// halt and hides the panel. If no sprite name matches, the panel is not activated, but the
    /// halt still lasts the full time.
    /// </summary>
    public static IEnumerator ShowLotteryPanel(Lottery lottery)
    {
        GameController.isGameHalt = true;
        iTween.ScaleTo(instance.lotteryPanel, new Vector3(1.1f, 1.1f, 1.1f), 0.25f);
        for (int i = 0; i < instance.lotterySprites.Length; i++)
        {
            if (instance.lotterySprites[i].name == lottery.ToString())
            {
                instance.lotteryPanel.SetActive(true);
                instance.lotteryImage.sprite = instance.lotterySprites[i];
                instance.lotteryPanel.GetComponentInChildren<Animator>().Play(0);
            }
        }
        yield return new WaitForSeconds(instance._gameController.offerTimeOutInSec);
        iTween.ScaleTo(instance.lotteryPanel, new Vector3(0f, 0f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        GameController.isGameHalt = false;
        instance.lotteryPanel.SetActive(false);
    }
    #endregion

    #region Custom Functions

    /// <summary>
    /// Begins a picking round. It resets the slot count, makes all four characters clickable with
    /// markers on and labels off, hides the bars, prompts for the "1st" player and moves the camera
    /// to (0, 0.5, -3.5) over 8 s.
    /// </summary>
    public void EnablePlayerSelection()
    {
        playOneShotSound((int)SoundID.button);
        currentPlayerSelectionCount = 0;
        for (int i = 0; i < 4; i++)
        {
            characterArray[i].GetComponent<BoxCollider>().enabled = true;
            characterArray[i].GetComponentInChildren<Image>().enabled = true;
            characterArray[i].GetComponentInChildren<Text>().enabled = false;
        }

        hideUIElemets((int)UIElements.bottomPanel);
        hideUIElemets((int)UIElements.topPanel);

        msgText.text = "Select " + ToOrdinal(currentPlayerSelectionCount + 1) + " player";
        showUIElemets((int)UIElements.msgText);
        iTween.MoveTo(Camera.main.gameObject, new Vector3(0f, 0.5f, -3.5f), 8f);
    }

    /// <summary>
    /// Resets only the characters that are still clickable, so the picked ones keep their name
    /// labels. The camera goes back to (0, 1.5, -10.83).
    /// </summary>
    void DisablePlayerSelection()
    {
        //show diable for all charater
        for (int i = 0; i < 4; i++)
        {
            if (characterArray[i].GetComponent<BoxCollider>().enabled)
            {
                characterArray[i].GetComponent<BoxCollider>().enabled = false;
                characterArray[i].GetComponentInChildren<Image>().enabled = false;
                characterArray[i].GetComponentInChildren<Text>().enabled = false;
            }
        }
        showUIElemets((int)UIElements.bottomPanel);
        showUIElemets((int)UIElements.topPanel);
        hideUIElemets((int)UIElements.msgText);
        iTween.MoveTo(Camera.main.gameObject, new Vector3(0f, 1.5f, -10.83f), 8f);
    }

    /// <summary>
    /// A non-empty defaultName wins, then typed text, then "Player n" with n = slot + 1. The input
    /// field is cleared even when defaultName wins; with "Ann" typed and "Comp" passed, the name is
    /// Comp and the field empties.
    /// </summary>
    public void setPlayerNames(string defaultName = "")
    {
        //check for defaultName
        string name;
        if (!string.IsNullOrEmpty(playerNamePanel.GetComponentInChildren<InputField>().text))
        {
            name = playerNamePanel.GetComponentInChildren<InputField>().text;
            playerNamePanel.GetComponentInChildren<InputField>().text = "";
        }
        else
        {
            name = "Player " + (currentPlayerSelectionCount + 1);
        }
        if (!string.IsNullOrEmpty(defaultName))
        {
            name = defaultName;
        }

        currentCharacter.GetComponentInChildren<Text>().text = name;
        currentCharacter.GetComponentInChildren<Text>().enabled = true;

        hideUIElemets((int)UIElements.playerNamePanel);
        // The slot index must stay below each array's length. LoadDefaultPlayerNames sizes
        // selectedCharacterIDs to numOfPlayer.
        GameManager.names[currentPlayerSelectionCount] = name;
        GameManager.selectedCharacters[currentPlayerSelectionCount] = currentCharacter;
        // The character id comes from the object's name, so "Character_2" stores 2.
        GameManager.selectedCharacterIDs[currentPlayerSelectionCount] = int.Parse( currentCharacter.name.Split('_')[1] );

        currentPlayerSelectionCount++;

        // With 3 players, the third call raises the count to 3 and ends the round.
        if (currentPlayerSelectionCount < _gameController.numOfPlayer())
        {
            msgText.text = "Select " + ToOrdinal(currentPlayerSelectionCount + 1) + " player";
            showUIElemets((int)UIElements.msgText);
        }
        else
        {
            DisablePlayerSelection();
        }
        // Allows picking again after Update blocked it for name entry.
        rayCastTargetEnabled = true;
    }

    /// <summary>
    /// Resets every label to "Player i+1" and shows labels only for the first numOfPlayer slots. It
    /// fills GameManager names, characters and ids in slot order. selectedCharacterIDs is
    /// reallocated to numOfPlayer entries, which drops the earlier picks.
    /// </summary>
    void LoadDefaultPlayerNames()
    {
        GameManager.selectedCharacterIDs = new int[_gameController.numOfPlayer()];
        for (int i = 0; i < 4; i++)
        {
            characterArray[i].GetComponentInChildren<Text>().text = "Player " + (i + 1);
            characterArray[i].GetComponentInChildren<Text>().enabled = false;

            //Only for required player
            if (i < _gameController.numOfPlayer())
            {
                characterArray[i].GetComponentInChildren<Text>().enabled = true;
                GameManager.names[i] = "Player " + (i + 1);
                GameManager.selectedCharacters[i] = characterArray[i];
                GameManager.selectedCharacterIDs[i] = i;
            }

            //Only for single player
            if (GameManager.playMode == PlayMode.One)
            {
                // In PlayMode.One, slot 1 is always labelled and named "Comp ". This runs on every loop
                // pass, which gives the same result each time.
                characterArray[1].GetComponentInChildren<Text>().text = "Comp ";
                GameManager.names[1] = "Comp ";
                GameManager.selectedCharacters[1] = characterArray[1];
            }
        }
    }

    /// <summary>
    /// Traces: 1 gives "1st", 11 and 113 give "11th" and "113th" through the mod-100 check, 22
    /// gives "22nd", and 0 gives "0".
    /// </summary>
    public static string ToOrdinal(int num)
    {
        // Special case for 0 and negative numbers
        if (num <= 0) return num.ToString();

        switch (num % 100)
        {
            case 11:
            case 12:
            case 13:
                return num + "th";
        }

        switch (num % 10)
        {
            case 1:
                return num + "st";
            case 2:
                return num + "nd";
            case 3:
                return num + "rd";
            default:
                return num + "th";
        }
    }

    /// <summary>
    /// PlayClipAtPoint plays through a temporary source at the camera, so only GameManager.isMute
    /// silences it, not the mute on this object's AudioSources.
    /// </summary>
    void playOneShotSound(int _soundId)
    {
        if (!GameManager.isMute)
        {
            switch ((SoundID)_soundId)
            {
                case SoundID.button:
                    AudioSource.PlayClipAtPoint(button, Camera.main.transform.position);
                    break;
                case SoundID.fail:
                    AudioSource.PlayClipAtPoint(fail, Camera.main.transform.position);
                    break;
                case SoundID.success:
                    AudioSource.PlayClipAtPoint(success, Camera.main.transform.position);
                    break;
            }
        }
    }

    /// <summary>
    /// Static overload for clips supplied by other scripts; it needs a main camera in the scene.
    /// </summary>
    public static void playOneShotSound(AudioClip audioClip)
    {
        if (!GameManager.isMute)
        {
            AudioSource.PlayClipAtPoint(audioClip, Camera.main.transform.position);
        }
    }

    /// <summary>
    /// Flips the shared mute flag, sets the button sprite (index 0 when muted, 1 when on) and mutes
    /// this object's sources.
    /// </summary>
    public void soundOnOff()
    {
        GameManager.isMute = !GameManager.isMute;
        soundBtnImage.sprite = (GameManager.isMute ? soundSprite[0] : soundSprite[1]);
        // audioSources is filled in init, so this needs init to have run first.
        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.mute = GameManager.isMute;
        }
    }

    #endregion

    #region Load Scene

    public enum Scenes { mapSelectScene }

    /// <summary>
    /// Copies the saved play mode and level into GameManager and reloads the default names. It sets
    /// resumeGame so that init in scene 1 shows the saved positions, then loads build index 1.
    /// </summary>
    public void ResumeGame()
    {
        //Load Correct settings

        GameManager.isPause = false;
        GameManager.resumeGame = true;
        GameManager.playMode = (PlayMode)SessionManager.playMode;
        GameManager.selectedLevel = SessionManager.selectedLevel;
        LoadDefaultPlayerNames();
        showUIElemets((int)UIElements.loadingPanel);
        SceneManager.LoadScene(1);//MainScene
    }

    /// <summary>
    /// Clears the pause and resume flags so the next scene starts fresh. Going to scene 0 also
    /// records an exit event and clears the saved session data before the load.
    /// </summary>
    public void LoadScene(int _sceneID)
    {
        GameManager.isPause = false;
        GameManager.resumeGame = false;

        showUIElemets((int)UIElements.loadingPanel);
        if (_sceneID == 0)
        {
            //Exit analytics record
            UnityAnalytics.GameExitEvent(GameManager.playMode);
            //clear session data
            SessionManager.clearSessionData();
        }
        SceneManager.LoadScene(_sceneID);

    }

    #endregion
}
