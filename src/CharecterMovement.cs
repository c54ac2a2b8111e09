/*
 * Moves one board piece. Each physics step it raycasts down to find the square beneath it; when
 * that square changes, it updates the position text, turns toward the square's heading and keeps
 * walking. On reaching the target square it applies that square's rule: finishing, Promotion (an
 * iTween glide to the square's end), Demotion (shrink, then teleport back through Repositioning,
 * or the venom panel), Lottery, Trap, OneMoreThrow or a plain stop. Control goes back to
 * GameController through EndCurrentTurn, toggleIndicator or showVenomPanel. sessionSaveAvailable
 * is false while a move is under way and true again once the piece settles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CharecterMovement : MonoBehaviour
{
	
	/// <summary>
	/// Walking speed handed to CharacterAnimations.Move when running; a stop passes 0 instead.
	/// </summary>
	[Range(0, 8)]
	public float speed;
	public Transform currentPosition;
	public Transform targetPosition;
	/// <summary>
	/// Index of the last target square reached, read from its Jump component; SessionManager saves
	/// this as the player's position.
	/// </summary>
	public int posIndex;
	
	public Transform indicator;
	public Transform indicatorIdle;
	
	/// <summary>
	/// Stays 4 until this piece reaches the last square, then takes the running count of finished
	/// pieces, so the first finisher gets 1.
	/// </summary>
	public int completionOrder=4;
	public Transform camFollower;
	
	public bool isAuto;
	public bool isCompleted;
	
	public string playerName=string.Empty;
	
	/// <summary>
	/// While a game is resuming, a true value stops a plain-square landing from ending the turn, so
	/// pieces placed from saved data do not each advance it.
	/// </summary>
	public bool placedFromResumeData=true;
	/// <summary>
	/// Cleared as soon as the piece enters a new square and set again once it stops on a plain
	/// square or after Repositioning.
	/// </summary>
	public bool sessionSaveAvailable=true;
	
	public AudioClip footStep;
	public AudioClip ladderFound;
	public AudioClip screaming;
	public AudioClip snakeAppears;
	
	bool _isPlayable=false;
	/// <summary>
	/// Setting true starts the walk along the current facing before the flag is stored, so the
	/// piece moves as soon as it becomes playable.
	/// </summary>
	public bool isPlayable
	{
		get{return _isPlayable;}
		set
		{
			if(value)
			{
				 Move(transform.eulerAngles, true);
			}
			_isPlayable=value;
		}
	}
	/// <summary>
	/// Set during a Promotion glide so the squares crossed on the way do not restart the walk;
	/// cleared when the piece stops on a Lottery or ordinary square.
	/// </summary>
	bool ignorePositions;
	
	public int _trapCount;
	/// <summary>
	/// The setter stores the value and then clamps it to 0..gameController.trapPenalty; for
	/// example, with a penalty of 3, setting 5 keeps 3 and setting -1 keeps 0.
	/// </summary>
	public int trapCount
	{
		get{return _trapCount;}
		set
		{
			_trapCount=value;
			_trapCount=Mathf.Clamp(trapCount,0,gameController.trapPenalty);
		}
	}
	
	public Image trapIcon;
	public GameObject trap;
	
	public Image completeIcon;
	
	PlayerDirection currentDirection=PlayerDirection.Up;
	
	float h =0f;
	float v = 0f;

	GameController gameController;
	UIController uiController;

	CharacterAnimations characterAnimations;
	
	Transform mainCameraTransform;
	
	/// <summary>
	/// Shared by all pieces; Start resets it to 0, so each new board counts finishers from scratch.
	/// </summary>
	public static int numberOfCompletedPlayers=0;
	
	// Set before Start, since a resumed game makes its pieces playable as soon as they are made.
	void Awake()
	{
		characterAnimations=GetComponent<CharacterAnimations>();
	}
	
	void Start()
	{
		numberOfCompletedPlayers=0;
		
		gameController=FindObjectOfType<GameController>();
		
		uiController=GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
		
		trap=this.transform.Find("Trap").gameObject;
		
		trap.SetActive(false);
		
		completionOrder=4;
		
		mainCameraTransform=Camera.main.transform;
	}
	Transform source;
	
	void FixedUpdate()
	{
		// Falls back to the square named "1" when no target has been set yet.
		if(!targetPosition){targetPosition=GameObject.Find("1").transform;}

		indicator.LookAt(mainCameraTransform);
		indicatorIdle.LookAt(mainCameraTransform);
		
		Vector3 dir=transform.TransformDirection(Vector3.down);
		RaycastHit hit;
		Vector3 rayCastPos=new Vector3(transform.position.x, transform.position.y+0.5f, transform.position.z);
		
		Debug.DrawRay(rayCastPos,dir,Color.green);
		
		if (Physics.Raycast(rayCastPos, dir, out hit, 10f))
		{
			// Only squares tagged Position count, and only when they differ from the last one, so
			// the logic below runs once for each square entered.
			if(hit.collider.tag=="Position" && hit.collider.transform!=currentPosition )
			{
				currentPosition=hit.collider.transform;
				// Square names are parsed as integers, so every Position square must be named with
				// its number.
				uiController.updateUIElements(int.Parse(hit.collider.name),(int)UIController.UIElements.currentPosText);
				sessionSaveAvailable=false;
				
				// A Jump component supplies this square's heading; the walk restarts toward it
				// unless a Promotion glide is running.
				if(hit.collider.GetComponent<Jump>())
				{
					currentDirection=hit.collider.GetComponent<Jump>().playerDirection;
					
					if(!ignorePositions)
					{
						Move();
					}
				}

				if(currentPosition==targetPosition)
				{
					posIndex=targetPosition.GetComponent<Jump>().index;
					//Set complete
					if((gameController.positionHolder.childCount-1)== posIndex)
					{
						// The piece finishes when the target's index equals the last child index
						// of positionHolder; for example, with 101 squares that index is 100.
						isCompleted=true;
						completeIcon.enabled=true;
						
						StartCoroutine(characterAnimations.SetEmotion(CharacterAnimations.EmotionAnims.majorCelebration,0,3));
						
						numberOfCompletedPlayers++;
						completionOrder=numberOfCompletedPlayers;
						
						// Only a non-auto piece in PlayMode.One earns a gem for finishing.
						if(GameManager.playMode == PlayMode.One)
						{
							if(this.isAuto==false)
							{
								GameManager.GemCount++;
								uiController.updateUIElements(GameManager.GemCount,(int)UIController.UIElements.gemText);
							}
						}
						
						GameController.instance.checkComplete();
					}
					
					//Promotion Condition
					  if(currentPosition.GetComponent<Jump>().jumpType==JumpType.Promotion)
					  {
	 					// The Promotion square's endTransform becomes the new target, and iTween
	 					// carries the piece there at a linear speed of 3 while the walk animation
	 					// plays along the square's direction.
	 					targetPosition=currentPosition.GetComponent<Jump>().endTransform;
						
						iTween.MoveTo(this.gameObject
						,iTween.Hash("position", targetPosition.position, "speed",3.0f, "easetype", iTween.EaseType.linear));
						
						Move(currentPosition.GetComponent<Jump>().GetDirection(), true);
						StartCoroutine(characterAnimations.SetEmotion(CharacterAnimations.EmotionAnims.miniCelebration,0,3));
						ignorePositions=true;
						
						UIController.playOneShotSound(ladderFound);
						currentPosition.GetComponent<Jump>().ToggleHighlight(false);
					  }
					//Demotion Condition	
					else if(currentPosition.GetComponent<Jump>().jumpType==JumpType.Demotion)
					{
						CancelInvoke("PlayFootStepSound");
						
						h=v=0;
						Move(false);
						currentPosition.GetComponent<Jump>().ToggleHighlight(false);
						
						// A human player with ad bonuses left and an offer page available is
						// parked on the square and shown the venom panel; otherwise the bite plays
						// out at once with the same steps as ResumeSnakeAction.
						if(!this.isAuto && GameController.rewardCount<gameController.maxIngameAdBonus && GameController.isOfferPageAvailable)
						{
							currentPosition.GetComponent<Jump>().PlaceCurrentOccupents(transform, false);
							gameController.showVenomPanel(this);
						}
						else
						{
							// Shrinks to zero over one second, marks the bitten square and keeps
							// it in source, then schedules Repositioning two seconds later at the
							// square's endTransform.
							iTween.ScaleTo(this.gameObject, Vector3.zero, 1);
							Invoke("Repositioning",2f);
							targetPosition.GetComponent<Jump>().isBite=true;
							source=targetPosition;
							targetPosition=currentPosition.GetComponent<Jump>().endTransform;
							CancelInvoke("PlayFootStepSound");
							UIController.playOneShotSound(screaming);
						}
					}
					else if(currentPosition.GetComponent<Jump>().jumpType==JumpType.Lottery)
					{
						h=v=0;
						Move(false);
						ignorePositions=false;
						CancelInvoke("PlayFootStepSound");
						
						currentPosition.GetComponent<Jump>().PlaceCurrentOccupents(transform, true);
						
						// The repeated entries weight the draw: from all seven, Gem and
						// OneMoreThrow each come up 1 in 7, Trap 2 in 7 and None 3 in 7.
						Lottery[] lotteryOptions=new Lottery[]{Lottery.Gem, Lottery.OneMoreThrow, Lottery.Trap, Lottery.Trap, Lottery.None, Lottery.None, Lottery.None};
						
						Lottery option=lotteryOptions[Random.Range(0, lotteryOptions.Length)];
						
						// Auto players and modes other than One draw from index 1, which drops
						// Gem: OneMoreThrow 1 in 6, Trap 2 in 6, None 3 in 6.
						if(isAuto || GameManager.playMode!=PlayMode.One)
						{option=lotteryOptions[Random.Range(1, lotteryOptions.Length)];}
						
						print("Lottery "+option.ToString());
						
						StartCoroutine(UIController.ShowLotteryPanel(option));
						StartCoroutine(LotteryActivity(option));
					}
					else 
					{
						h=v=0;
						Move(false);
						ignorePositions=false;
						CancelInvoke("PlayFootStepSound");
						
						currentPosition.GetComponent<Jump>().PlaceCurrentOccupents(transform, true);
						
						if(currentPosition.GetComponent<Jump>().jumpType==JumpType.Trap)
						{
							currentPosition.GetComponent<Trap>().addCharacter(this);
							gameController.EndCurrentTurn();
						}
						else if(currentPosition.GetComponent<Jump>().jumpType==JumpType.OneMoreThrow)
						{
							// OneMoreThrow re-arms the dice and keeps the turn with this player.
							Dice.diceActive=true;
							gameController.toggleIndicator();
						}
						else
						{
							if(!GameManager.resumeGame || !placedFromResumeData)
							{gameController.EndCurrentTurn();}
							
							sessionSaveAvailable=true;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// ADDS LOTTERY BONUS AND TRAP SETUP
	/// </summary>
	/// <returns>The activity.</returns>
	/// <param name="lottery">Lottery.</param>
	IEnumerator LotteryActivity(Lottery lottery)
	{
		// Waits until GameController.isGameHalt is false, so the outcome is applied only after the
		// halt clears.
		yield return new WaitUntil(()=>!GameController.isGameHalt);
		
		switch (lottery)
		{
			case Lottery.Gem:
				GameManager.GemCount++;
				uiController.updateUIElements(GameManager.GemCount,(int)UIController.UIElements.gemText);
				gameController.EndCurrentTurn();
				break;	
			case Lottery.OneMoreThrow:
				Dice.diceActive=true;
				gameController.toggleIndicator();
				break;
			case Lottery.Trap:
				currentPosition.GetComponent<Trap>().addCharacter(this);
				gameController.EndCurrentTurn();
				break;
			case Lottery.None:
				gameController.EndCurrentTurn();
				break;
		}
	}
	
	/// <summary>
	/// Repeats the automatic bite steps for a piece left parked on a Demotion square;
	/// currentPosition must still be that square.
	/// </summary>
	public void ResumeSnakeAction()
	{
		iTween.ScaleTo(this.gameObject, Vector3.zero, 1);
		Invoke("Repositioning",2f);
		targetPosition.GetComponent<Jump>().isBite=true;
		source=targetPosition;
		targetPosition=currentPosition.GetComponent<Jump>().endTransform;
		UIController.playOneShotSound(screaming);
	}
	void Repositioning()
	{
		// Teleports to the demotion end square, restores the 0.5 scale, clears the bite mark on
		// source and ends the turn; source must already have been set by the bite step.
		currentPosition=targetPosition;
		posIndex=targetPosition.GetComponent<Jump>().index;
		transform.position=targetPosition.position;
		iTween.ScaleTo(this.gameObject, new Vector3(0.5f,0.5f, 0.5f), 1);
		StartCoroutine(characterAnimations.SetEmotion(CharacterAnimations.EmotionAnims.sad,0,5));
		source.GetComponent<Jump>().isBite=false;
		
		UIController.playOneShotSound(snakeAppears);
		gameController.EndCurrentTurn();
		currentPosition.GetComponent<Jump>().PlaceCurrentOccupents(transform, true);
		currentDirection=currentPosition.GetComponent<Jump>().playerDirection;
		sessionSaveAvailable=true;
	}
	
	public void Move(bool _run=true)
	{
		Move(GetDirection(), _run);
	}
		
	public void Move(Vector3 direction, bool _run)
	{
		float _speed=_run?speed:0;
		
		characterAnimations.Move(direction, _speed);
		
		if(_run)
		{
			// The IsInvoking check keeps repeated Move calls from stacking footstep loops, so one
			// footstep plays every 0.4 seconds.
			if(!IsInvoking("PlayFootStepSound"))
			InvokeRepeating("PlayFootStepSound",0,0.4f);
		}
		else
		{
			CancelInvoke("PlayFootStepSound");
		}
		
		targetPosition.GetComponent<Jump>().ToggleHighlight(true);
	}
	
	/// <summary>
	/// Does the rotation
	/// </summary>
	Vector3 GetDirection()
	{
		// Maps the heading to a Y-axis rotation: Up 0, Right 90, Down 180, Left 270; any other
		// value falls back to 90.
		switch (currentDirection)
		{
			case PlayerDirection.Up:
				return new Vector3(0,0,0);
			case PlayerDirection.Down:
				return new Vector3(0,180,0);
			case PlayerDirection.Left:
				return new Vector3(0,270,0);
			case PlayerDirection.Right:
				return new Vector3(0,90,0);
		}

		 return new Vector3(0,90,0);
	}
	
	void PlayFootStepSound()
	{
		UIController.playOneShotSound(footStep);
	}
	

	/// <summary>
	/// With a count of 0, reading this property also hides the trap icon and the trap object.
	/// </summary>
	public bool isTrapped
	{
		get
		{
			if (_trapCount == 0)
			{
				trapIcon.enabled=false;
				trap.SetActive(false);
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
