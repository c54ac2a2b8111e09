/*
 * Runs one board-game session in the play scene. Start builds the board cells from the map, spawns
 * the dice and the pieces, and restores a saved session if there is one. Play then alternates
 * between setNextTarget, which moves the current piece by a dice value, and EndCurrentTurn.
 * EndCurrentTurn advances the static currentTurn at once and calls toggleIndicator one second
 * later to start the next turn. Trap and snake offers pause play with timed panels that close on
 * timeout, through a reward ad (giveReward) or by spending gems (checkAvailableGem). NextTurn and
 * isSaveAvailable are static but go through instance, so Start must have run first.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    // ## static
    static private int _currentTurn = 0;
    /// <summary>
    /// Reset to false by Start and set to true by checkComplete. Once it is true, toggleIndicator
    /// returns at once, so no further turn begins.
    /// </summary>
    static public bool isGameOver;
    /// <summary>
    /// True only while the trap offer panel is open. showTrapPanel sets it; hideTrapPanel, the Trap
    /// reward and a trap gem purchase clear it.
    /// </summary>
    static public bool isGameHalt;

    // Reference to the UIController Script
    private UIController uiController;


    // Serializable Fields 
    [Range(1, 4)] public int _numOfPlayer = 4;          // Max four player
    /// <summary>
    /// Replaced in initLudoBoard by the scene object named PositionHolder, so any value set in the
    /// inspector is overwritten.
    /// </summary>
    public Transform positionHolder; 
    /// <summary>
    /// Parent of the spawned pieces. initCharecters reads its children in order to build
    /// characterMovement, so child index and player index are the same.
    /// </summary>
    public Transform playerHolder;
    public Transform boardCenter;
    public Transform diceHolder;
    public GameObject diceCamera;    
    public Transform turnViewerUI;
    /// <summary>
    /// Replaced in InitDice by the Dice on the spawned copy. toggleIndicator clicks this dice to
    /// roll for auto pieces.
    /// </summary>
    public Dice dice;
    /// <summary>
    /// Each child is one dice choice; GameManager.selectedDice picks which child is copied.
    /// </summary>
    public Transform dices;

    /// <summary>
    /// Indexed through GameManager.selectedCharacterIDs[i], so it needs an entry for every ID in
    /// use.
    /// </summary>
    public GameObject[] characterPrefabs;
    /// <summary>
    /// Local spawn offset of player i under playerHolder; needs at least _numOfPlayer entries.
    /// </summary>
    public Vector3[] characterPos;

    public GameObject miniCelebtration;
    public GameObject finalCelebration;

	// Ad Properties
	[Range(1, 6)]public int startHit = 1;
    public int trapPenalty = 1;

    /// <summary>
    /// Number of seconds the trap and antivenom panels stay open before they close on their own.
    /// </summary>
    public float offerTimeOutInSec = 3f;
    /// <summary>
    /// The trap panel is offered only while rewardCount is below this value. With 2, a third
    /// trapped turn simply passes.
    /// </summary>
    public int maxIngameAdBonus = 2;
    /// <summary>
    /// Reset to 0 in Start and increased by giveReward for either reward, so the cap applies per
    /// game.
    /// </summary>
    static public int rewardCount = 0;

    /// <summary>
    /// In PlayMode.One the offer counts as available whether or not an ad is ready. In other modes
    /// it depends on MasterAdsController reporting a reward ad.
    /// </summary>
    static public bool isOfferPageAvailable{

        get{            

            if(GameManager.playMode == PlayMode.One){
                return true;    
            }

            if(MasterAdsController.isRewardAdAvailable){
                return true;
            }

            return false;
        }
    }

    // List Fields
    private List<CharecterMovement> characterMovement = new List<CharecterMovement>();
    /// <summary>
    /// Board cells in path order. A cell's list index is the index stored in its Jump and in
    /// posIndex, and positions.Count limits any move.
    /// </summary>
    private List<Transform> positions = new List<Transform>();

    // Used for Singletoning
    public static GameController instance = null;


    #region Events

    /// <summary>
    /// Only the scene with build index 1 sets up a game; in any other scene this only resets
    /// playMode to Two. The order matters: positions must exist before initLudoBoard, and the dice
    /// and pieces before the first turn is shown.
    /// </summary>
    void Start()
    {
        if(SceneManager.GetActiveScene().buildIndex == 1) {

            instance = this;
            // currentTurn and Dice.diceActive are static and outlive a scene, so a new game must
            // reset them here.
            currentTurn = 0;
            isGameOver = false;
            Dice.diceActive = true;

            // Initialize Event fields
            uiController = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController >();

            // Map Loading
            positions = FindObjectOfType<MapManager>().CreateBoardFromMap (boardCenter);

            // Initialize Different Game Components
            initLudoBoard();

            InitDice();
            initCharecters();

            rewardCount = 0;

			UnityAnalytics.GameStartEvent(GameManager.playMode);


		}
        else{
            GameManager.playMode = PlayMode.Two;
        }


    }


    #endregion


    #region Public Methods

    public void setPlayMode(int p_mode){
        GameManager.playMode = (PlayMode)p_mode;
    }

    public void SetLevel(int level) {        
        GameManager.selectedLevel = level;
        MapManager.LoadLevel(level);
    }

    /// <summary>
    /// Hides each cell's sprite and writes the cell's list index into its Jump, so every position
    /// must carry a Jump component.
    /// </summary>
    void initLudoBoard()
    {
        positionHolder = GameObject.Find("PositionHolder").transform;

        // Make the current Position indivisible 
        for (int i = 0; i < positions.Count; i++)
        {

            if (positions[i].GetComponent<SpriteRenderer>())
            {
                positions[i].GetComponent<SpriteRenderer>().enabled = false;
            }

       
            positions[i].GetComponent<Jump>().index = i;


        }
    }

    void InitDice()
    {
        // Copies the chosen dice under diceHolder and centres it with unit scale.
        Transform dice = Instantiate(dices.GetChild(GameManager.selectedDice), diceHolder);

        dice.localPosition = Vector3.zero;
        dice.localScale = new Vector3(1, 1, 1);

        // Assign the scripts
        this.dice = dice.GetComponent<Dice>();
        // The Swipe on this object gets the same dice, so a swipe rolls the dice that is shown.
        GetComponent<Swipe>().dice = dice.GetComponent<Dice>();
    }

    /// <summary>
    /// Spawns _numOfPlayer pieces, labels each with its 1-based number and links its icons from the
    /// matching child of turnViewerUI. It then deactivates pieces at or beyond numOfPlayer() for
    /// the play mode. For example, with four spawned and PlayMode.Two, pieces 2 and 3 are
    /// deactivated.
    /// </summary>
    void initCharecters()
    {

        // Pieces are turned to face away from the object named "1", and playerHolder is moved onto
        // the object named "0".
        Transform target = GameObject.Find("1").transform;

        playerHolder.position = GameObject.Find("0").transform.position;
        // instatiate the charecter

        for (int i = 0; i < _numOfPlayer; i++)
        {
            GameObject character = Instantiate(characterPrefabs[GameManager.selectedCharacterIDs[i]], playerHolder);
            character.transform.localPosition = characterPos[i];



            ///// Player Direction Calculation
            Vector3 fDir = (character.transform.position - target.position);
            // angle is unsigned (0 to 180) against this controller's left, and newAngle against
            // its forward decides the sign. If fDir equals forward, angle is 90 and newAngle is 0,
            // giving a yaw of 270. If fDir equals -right, angle is 0, giving a yaw of 180.
            float angle = Vector3.Angle(fDir, -transform.right);
            float newAngle = Vector3.Angle(fDir, transform.forward);

            if (newAngle < 90f)
            {
                character.transform.eulerAngles = new Vector3(0f, 180f + angle);
            }
            else
            {
                character.transform.eulerAngles = new Vector3(0f, 180f - angle);
            }
            ///// 

            // Update 3D 
            character.GetComponentsInChildren<TextMesh>()[0].text = (i + 1).ToString();
            // Both labels get the number, so each character prefab needs at least two TextMesh
            // children.
            character.GetComponentsInChildren<TextMesh>()[1].text = (i + 1).ToString();

            character.transform.Find("Arrow Mark").gameObject.SetActive(false);

            character.GetComponent<CharecterMovement>().completeIcon = turnViewerUI.GetChild(i).FindChildByRecursive("Complete Icon").GetComponent<Image>();

            character.GetComponent<CharecterMovement>().trapIcon = turnViewerUI.GetChild(i).FindChildByRecursive("Lock Icon").GetComponent<Image>();

        }


        for (int i = 0; i < playerHolder.childCount; i++)
        {
            // Assumes playerHolder holds only the spawned pieces, in spawn order.
            characterMovement.Add(playerHolder.GetChild(i).GetComponent<CharecterMovement>());
            characterMovement[i].isAuto = false;
            characterMovement[i].playerName = GameManager.names[i];


            // numOfPlayer() also rewrites _numOfPlayer for the play mode, which NextTurn and
            // checkComplete use later.
            if (i >= numOfPlayer())
            {
                characterMovement[i].gameObject.SetActive(false);
            }

        }

		// Show the fist Turn Turn
		characterMovement[0].transform.Find("Arrow Mark").gameObject.SetActive(true);
		// Only the first player shows the active arrow at the start; a resumed game corrects this
		// in toggleIndicator.
		characterMovement[0].transform.Find("Arrow Mark Idle").gameObject.SetActive (false);


        // Set before the resume step, which may override it with the saved turn.
        currentTurn = 0;


        // Reposition character based on session data
        if (GameManager.resumeGame)
        {
            RepositionPlayersBasedOnSessionData();
        }

        if (GameManager.playMode == PlayMode.One)
        {
            // In single-player mode the second piece is played automatically and the gem count is
            // shown.
            characterMovement[1].isAuto = true;
            uiController.showUIElemets((int)UIController.UIElements.currentPosCell);
			uiController.showUIElemets ((int)UIController.UIElements.gemText);
			uiController.updateUIElements (GameManager.GemCount, (int)UIController.UIElements.gemText);
        }


        uiController.showUIElemets((int)UIController.UIElements.currentPosCell);
        // The camera starts on the current player, who may be the resumed one.
        CameraController.Follow(characterMovement[currentTurn].camFollower);

    }


    /// <summary>
    /// Restores each saved profile onto the piece with the same index. Playable pieces are placed
    /// on their saved cell; unplayable ones only target cell 0. The profile flagged currentTurn
    /// sets the turn: if several are flagged the last one wins, and if none is flagged the turn
    /// stays 0. This needs at least as many pieces as profiles.
    /// </summary>
    void RepositionPlayersBasedOnSessionData()
    {

        for (int i = 0; i < SessionManager.playerProfiles.Count; i++)
        {
            if (SessionManager.playerProfiles[i].isPlayable)
            {
                characterMovement[i].targetPosition = positions[SessionManager.playerProfiles[i].position];
                characterMovement[i].transform.position = positions[SessionManager.playerProfiles[i].position].position;
            }
            else
            {
                characterMovement[i].targetPosition = positions[0];
            }

            characterMovement[i].playerName = SessionManager.playerProfiles[i].name;
            characterMovement[i].isPlayable = SessionManager.playerProfiles[i].isPlayable;
            characterMovement[i].isAuto = SessionManager.playerProfiles[i].isAuto;
            characterMovement[i].completionOrder = SessionManager.playerProfiles[i].completionOrder;

            GameManager.names[i] = SessionManager.playerProfiles[i].name;


            if (SessionManager.playerProfiles[i].currentTurn)
            {
                print("currentTurn " + i);
                currentTurn = i;
            }

        }

        // The delay gives the restored pieces a moment before the first turn's indicator and any
        // auto roll.
        Invoke("toggleIndicator", 1f);

    }


    /// <summary>
    /// A piece that is not yet playable becomes playable only on a roll equal to startHit, without
    /// moving. A playable, untrapped piece moves diceValue cells only if it stays on the board; for
    /// example, with 100 cells, posIndex 97 plus 3 is not below 100, so the turn just passes. In
    /// the first two cases the turn is not ended here.
    /// </summary>
    public void setNextTarget(int diceValue)
    {
        // Reset the placedFromResumeData flag
        if (GameManager.resumeGame)
        {
            // After the first real move, the piece no longer counts as placed from resume data.
            characterMovement[currentTurn].placedFromResumeData = false;
        }


        if(!characterMovement[currentTurn].isPlayable && diceValue == startHit)
        {
            characterMovement[currentTurn].isPlayable = true;
        }
        else if(characterMovement[currentTurn].posIndex + diceValue < positions.Count && characterMovement[currentTurn].isPlayable && !characterMovement[currentTurn].isTrapped)
        {
            //After moving change charecter postion 

            positions[characterMovement[currentTurn].posIndex].GetComponent<Jump>().PlaceCurrentOccupents(characterMovement[currentTurn].transform,false);


            // The piece leaves its old cell before posIndex changes, so that cell re-spreads its
            // remaining occupants.
            characterMovement[currentTurn].posIndex += diceValue;      
            characterMovement[currentTurn].targetPosition = positions[characterMovement[currentTurn].posIndex];
            characterMovement[currentTurn].Move(true);

        }
        else
        {
            // Only pass the turn
            EndCurrentTurn();
        }
    }

	/// <summary>
	/// The turn index changes immediately, but the indicator, camera and any auto roll follow one
	/// second later.
	/// </summary>
	public void EndCurrentTurn(){
		NextTurn ();
		Invoke("toggleIndicator",1f);
	}

	/// <summary>
	/// Wraps around at the player count for the mode. For example, with three players, turn 2 goes
	/// to 3 and then resets to 0.
	/// </summary>
	public static void NextTurn(){
		currentTurn++;
		if (currentTurn >= instance.numOfPlayer())
		{
			currentTurn = 0;
		}
	}



	/// <summary>
	/// Starts the current turn: it re-enables the dice, follows the player with the camera and
	/// lights only that player's indicator. Completed players are skipped by passing the turn
	/// again. Auto players roll through the dice, or lose one trap count and pass if trapped. A
	/// trapped human loses one trap count, gets a disabled dice, and sees the trap offer while the
	/// offer cap and availability allow it; otherwise the turn passes.
	/// </summary>
	public void toggleIndicator(){

		if (isGameOver) {
			return;
		}

        Dice.diceActive = true;

        CameraController.Follow(characterMovement[currentTurn].camFollower);

		// Update 3D 
		foreach (CharecterMovement character in characterMovement)
		{
			character.indicator.gameObject.SetActive(false);
			character.indicatorIdle.gameObject.SetActive(true);
		}

		characterMovement[currentTurn].indicator.gameObject.SetActive(true);
		characterMovement[currentTurn].indicatorIdle.gameObject.SetActive(false);
        uiController.showUIElemets((int)UIController.UIElements.indicator);

		// Check If the player is completed last round
		if (characterMovement[currentTurn].isCompleted)
		{
			characterMovement[currentTurn].indicator.gameObject.SetActive(false);
			EndCurrentTurn();
			return;
		}
		else if (characterMovement[currentTurn].isAuto)
		{
			// An auto piece that is trapped spends its turn and loses one trap count here.
			if (characterMovement[currentTurn].isTrapped)
			{
				characterMovement[currentTurn].trapCount--;
				EndCurrentTurn();
				return;
			}
			else
			{
				// Rolls for the auto piece as if the dice had been clicked.
				dice.OnMouseDown();
			}

		}
		else
		{
		}

		// Check if current player is Trapped
		if (characterMovement[currentTurn].isTrapped)
		{

			characterMovement[currentTurn].trapCount--;

			// Keeps a trapped human from rolling while the offer panel is up or the turn passes.
			Dice.diceActive = false;

			if (!characterMovement[currentTurn].isAuto)
			{
                if(rewardCount < maxIngameAdBonus && isOfferPageAvailable){                    
                    showTrapPanel();
                }
                else{
                    EndCurrentTurn();
                }

			}

		}

	}

    #region Trap Panle 

    /// <summary>
    /// Halts play and schedules hideTrapPanel, so the turn passes once the timeout runs out unless
    /// a reward or purchase cancels it first.
    /// </summary>
    public void showTrapPanel(){        
        isGameHalt = true;
        uiController.showAlertPanel((int)UIController.UIElements.trapUnlockPanel, offerTimeOutInSec );        
        Invoke("hideTrapPanel", offerTimeOutInSec);
    }

    
    public void hideTrapPanel(){    
        // Cancelling first keeps an early manual close from being followed by the scheduled one,
        // which would end a second turn.
        CancelInvoke("hideTrapPanel");
        isGameHalt = false;
        uiController.hideUIElemets((int)UIController.UIElements.trapUnlockPanel);
        EndCurrentTurn();
    }

    /// <summary>
    /// Set by the antivenom reward or a gem purchase, and read by closeVenomPanel when its wait
    /// ends.
    /// </summary>
    private bool offerAchieved = false;

    #endregion


    #region Snake  Panle 

    public void showVenomPanel( CharecterMovement character  ){
        offerAchieved  = false;
        // showVenomPanel clears offerAchieved before the panel opens, so a previous success cannot
        // carry over.
        uiController.showAlertPanel((int)UIController.UIElements.antiVenomPanel, offerTimeOutInSec  );
        StartCoroutine(closeVenomPanel(character));        
    }

    /// <summary>
    /// After offerTimeOutInSec, with no offer taken, it closes the panel and lets the snake act.
    /// With an offer taken, it re-adds the piece to its current cell's occupants; the panel and the
    /// turn change were already handled by the reward or purchase path.
    /// </summary>
    IEnumerator closeVenomPanel(CharecterMovement character) {

        yield return new WaitForSeconds(offerTimeOutInSec);

        if (!offerAchieved)
        {
            uiController.hideUIElemets((int)UIController.UIElements.antiVenomPanel);            
            character.ResumeSnakeAction();
        }
        else
        {
            // Place the player back on its current position
            character.currentPosition.GetComponent<Jump>().PlaceCurrentOccupents(character.transform, true);
        }

    }

	/// <summary>
	/// The int is an Offers value: 0 for the trap, 1 for antivenom.
	/// </summary>
	public void showRewardAd(int offer){

		switch ((Offers)offer) {
		case Offers.trapPanel:
            MasterAdsController.ShowRewardAds(PowerUps.Trap);
			break;

		case Offers.antiVenom:
            MasterAdsController.ShowRewardAds(PowerUps.AntiVenom);
			break;
		}

	}

    /// <summary>
    /// AntiVenom closes the panel and starts the next turn at once, with no one-second delay. Trap
    /// sets the current piece's trapCount to -1, cancels the trap timeout and restarts the same
    /// player's turn. Either reward increases rewardCount.
    /// </summary>
    public void giveReward(PowerUps _powerUp){
		print("_powerUp "+_powerUp);
        switch (_powerUp)
        {
            case PowerUps.AntiVenom:
                offerAchieved = true;
				if (uiController == null) {
					print ("uiController  not found");
				} else {
					print ("uiController");
				}
                uiController.hideUIElemets((int)UIController.UIElements.antiVenomPanel);

                NextTurn();
                toggleIndicator();
			
                break;

            case PowerUps.Trap:
                characterMovement[currentTurn].trapCount = -1;
                CancelInvoke("hideTrapPanel");
                isGameHalt = false;
                uiController.hideUIElemets((int)UIController.UIElements.trapUnlockPanel);
                toggleIndicator();

                break;       
        }

        rewardCount++;
    }


	/// <summary>
	/// Its values 0 and 1 are the ints that showRewardAd and checkAvailableGem receive.
	/// </summary>
	public enum Offers{
		trapPanel,
		antiVenom,
	}


	/// <summary>
	/// Gem-paid counterpart of the reward ad: the trap costs 1 gem and antivenom 6. With 5 gems an
	/// antivenom purchase only shows a popup, and the panel then times out. The GemCount setter
	/// also saves to PlayerPrefs.
	/// </summary>
	public void checkAvailableGem(int offer){

		switch ((Offers)offer) {
		case Offers.trapPanel:

			if (GameManager.GemCount >= 1) {
				GameManager.GemCount--;
				uiController.updateUIElements (GameManager.GemCount, (int)UIController.UIElements.gemText);

				// Same unlock as the Trap reward, but it does not increase rewardCount.
				characterMovement [currentTurn].trapCount = -1;
				CancelInvoke ("hideTrapPanel");
                isGameHalt = false;
				uiController.hideUIElemets ((int)UIController.UIElements.trapUnlockPanel);
				toggleIndicator ();

				UnityAnalytics.GemSpendEvent (PowerUps.Trap);
			} else {
				UIController.ShowPopUpMsg ("Not enough gem");
			}

			break;
		case Offers.antiVenom:
			if (GameManager.GemCount >= 6) {
				GameManager.GemCount -= 6;
				uiController.updateUIElements (GameManager.GemCount, (int)UIController.UIElements.gemText);

				offerAchieved = true;

				// Unlike the AntiVenom reward, this path starts the next turn after the usual
				// one-second delay.
				EndCurrentTurn ();
				uiController.hideUIElemets ((int)UIController.UIElements.antiVenomPanel);

				UnityAnalytics.GemSpendEvent (PowerUps.AntiVenom);

			} else {
				UIController.ShowPopUpMsg ("Not enough gem");
			}
			break;
		}
	}


    #endregion

    /// <summary>
    /// Restarts the mini celebration each time a player finishes. The game ends when all but one
    /// player have finished; with four players, that is after the third finisher. The complete
    /// panel then appears after five seconds and an interstitial ad after eight.
    /// </summary>
    public void checkComplete(){

        // Play an animation when a player reach the tarteg 
        miniCelebtration.SetActive(false);
        // Turning it off and then on replays the celebration even if it is already active.
        miniCelebtration.SetActive(true);

        if(CharecterMovement.numberOfCompletedPlayers == _numOfPlayer - 1)
        {
            Dice.diceActive = false;
            isGameOver = true;

            // all player has completed the game
            diceCamera.SetActive(false);
            // Invoke runs in scaled time, so a pause holds back both delays.
            Invoke("ShowGameCompletePanle", 5f);
            Invoke("ShowUnrewardedAd", 8f);

			UnityAnalytics.GameEndEvent (GameManager.playMode);

            finalCelebration.SetActive(true);
            CameraController.CelebrationFocus(characterMovement[currentTurn].camFollower);

        }
    }

    void ShowGameCompletePanle(){
        uiController.showUIElemets((int)UIController.UIElements.gameCompletePanel);
    }

    void ShowUnrewardedAd(){
        // Due to the small time frame unity unrerward Ad fails to Load,
        // Onece it is loaded it shows the UO Ad when it becomes needed
        MasterAdsController.ShowIntAds();
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Static so that the static NextTurn can advance the turn.
    /// </summary>
    static public int currentTurn
    {
        get
        {
            return _currentTurn;
        }
        set
        {
            _currentTurn = value;
        }
    }


    /// <summary>
    /// PlayModes One and Two both mean two players. A mode not listed here keeps the current
    /// _numOfPlayer. The value is also written back as a side effect.
    /// </summary>
    public int numOfPlayer()
    {
        if(GameManager .playMode == PlayMode.One)
        {
            _numOfPlayer = 2;
        }
        else if (GameManager.playMode == PlayMode.Two)
        {
            _numOfPlayer = 2;
        }
        else if (GameManager.playMode == PlayMode.Three)
        {
            _numOfPlayer = 3;
        }
        else if (GameManager.playMode == PlayMode.Four)
        {
            _numOfPlayer = 4;
        }

        return _numOfPlayer;
    }

    /// <summary>
    /// GameManager.isPause sets Time.timeScale to 0 or 1, which also freezes the Invoke timers and
    /// WaitForSeconds used for turns and panels.
    /// </summary>
    public void GamePause()
    {

        GameManager.isPause = !GameManager.isPause;

        if (GameManager.isPause)
        {
            uiController.showUIElemets((int)UIController.UIElements.pausePanel);
        }
        else
        {
            uiController.hideUIElemets((int)UIController.UIElements.pausePanel);
        }
    }
    
    public void SaveSession()
    {   
        uiController.LoadScene((int)UIController.Scenes.mapSelectScene);
        SessionManager.SaveSession(characterMovement);
    }

    // Is the  SaveSession button click is availabe
    static public bool isSaveAvailable()
    {
        // Returns false as soon as any piece within the mode's player count reports that saving is
        // not yet allowed.
        for (int i = 0; i < instance.numOfPlayer(); i++)
        {
            if (!instance.characterMovement[i].sessionSaveAvailable)
                return false;
        }

        return true;

    }

    /// <summary>
    /// Moves the current piece by the given value without a real roll, after switching Dice into
    /// debug mode.
    /// </summary>
    public void DiceValue(int value)
    {
        Dice.debugMode = true;
        setNextTarget(value);
    }

    #endregion

}
