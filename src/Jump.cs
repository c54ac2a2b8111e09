/*
 * Controls one board cell. On Start it builds the cell's decoration from jumpType: a snake face
 * and tail for Demotion, a stretched, scrolling ladder for Promotion, a chest plus the Trap
 * component for Lottery, and just Trap for Trap. It then sets up five place slots and a
 * highlighter. GameController writes each cell's index and calls PlaceCurrentOccupents when a
 * piece leaves or lands; that call turns an arriving piece and spreads all occupants over the
 * slots. isBite drives the snake animation and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Jump : MonoBehaviour
{

	#region Serializable Fields 

    // Basic Class that deside the Behaviour of the Trap and Sanke/ Ladder 
	public JumpType jumpType;
    /// <summary>
    /// Yaw given to an arriving piece: Left is 270, Right is 90, Up is 0, and any other value is
    /// 180.
    /// </summary>
    public PlayerDirection playerDirection;

    // Settings for Ladder
	public Transform endTransform;

	// Settings for Places
	public Transform placePrefab;

	// Settings for Highlighter
	public GameObject highlighter;

    // Settings for Trap
    public GameObject TreasureChest;

    // Snake Settings
    public GameObject SnakeFace;
    public GameObject SnakeTail;

    public GameObject ladderPrefab;

    /// <summary>
    /// Snake cells take faces and tails in turn by the shared snakeIndex, so SnakeTails needs at
    /// least as many entries as SnakeFaces.
    /// </summary>
    public GameObject[] SnakeFaces;
    public GameObject[] SnakeTails;

    public Animator snakeAnimator;

    public CharacterAnimations snakeFaceAnimation;
    public CharacterAnimations snakeTailAnimation;
    public AudioClip snakeBite;

    // Intatiated Instance
    public GameObject highlighterInstance;

    // Settings for Ladder
    public Shader ladderShader;
    public Texture ladderTexture;

    #endregion


    #region Private Fields
    // Index of the current Position Instance
    public int index;
    private bool _isBite = false;

    // Placd Transforms
    private Transform[] places = new Transform[5];

    // Stores the currently Occupying player
    public List<Transform> occupents = new List<Transform>();

    // Ladder Properties
    private float angle;
    private float globalEularAngleY;
    /// <summary>
    /// Static, so it is shared by all snake cells and keeps counting across scene loads.
    /// </summary>
    static private int snakeIndex = 0;

    // Ladder Marrial
    private Material ladderMaterial;
    private float textureOffsetY = 0;
    #endregion


    #region public Methods



    #region Events
    // Use this for initialization
    void Start()
	{
        
		// angle is 37 minus the first child's world yaw; H and V use it.
		if (transform.Find ("Ladder")) {
			angle = 37f - transform.GetChild(0).eulerAngles.y;
			globalEularAngleY = transform.GetChild(0).eulerAngles.y;
		}

        /// Intatiated the Character in Jump/ Ladder places using Desired Character Prefabs 
        // Create Snake Characters
        if (jumpType == JumpType.Demotion)
        {
            // Face         
            isBite = false;
            GameObject snakeFace = Instantiate(SnakeFaces[snakeIndex], transform);
            snakeFace.transform.localPosition = new Vector3(0.15f, 0f, 0.15f);
            snakeFace.transform.localRotation = Quaternion.Euler(new Vector3(0f, -135f));
            // Hides the cell's text label under the snake face; the tail's end cell has its label
            // hidden as well.
            GetComponentInChildren<Text>().gameObject.SetActive(false);
            snakeFaceAnimation = snakeFace.GetComponent<CharacterAnimations>();
            

            // Tail
            GameObject snakeTail = Instantiate(SnakeTails[snakeIndex], endTransform);
            snakeTail.transform.localPosition = Vector3.zero;
            endTransform.GetComponentInChildren<Text>().gameObject.SetActive(false);
            snakeTailAnimation = snakeTail.GetComponent<CharacterAnimations>();

            // Got o the determined Index 
            snakeIndex++;

            // Wraps, so with three faces the fourth snake cell reuses the first face.
            if (snakeIndex >= SnakeFaces.Length)
            {
                snakeIndex = 0;
            }            
        }
        // Create Ladder
        else if (jumpType == JumpType.Promotion)
        {            
            Transform ladder = Instantiate(this.ladderPrefab, transform,false).transform;
            
            ladder.localPosition = new Vector3(0f, 0.06f);

            float distance = Vector3.Distance(transform.position, endTransform.position);

            // The length scales at one unit per 0.33 of distance; cells 0.99 apart give a scale of
            // 3. The texture tiling uses the same ratio, so the rungs keep their size.
            ladder.localScale = new Vector3(distance / 0.33f, 1, 1);

            // Same orientation rule as for the pieces, measured from this cell to endTransform
            // against this cell's own axes.
            Vector3 fDir = (transform.position - endTransform.position);
            float angle = Vector3.Angle(fDir, -transform.right);
            float newAngle = Vector3.Angle(fDir, transform.forward);

            if (newAngle < 90f)
            {
                ladder.eulerAngles = new Vector3(0f, 180f + angle);
            }
            else
            {
                ladder.eulerAngles = new Vector3(0f, 180f - angle);
            }

            // Ladder Material Sccroll
            Renderer ladderRenderer = ladder.GetChild(0).GetComponent<Renderer>(); 
            // Each ladder gets its own material, so scrolling one ladder's texture does not move
            // the others.
            ladderMaterial = new Material(ladderShader);
            ladderMaterial.mainTexture = ladderTexture;
            ladderMaterial.mainTextureScale = new Vector2(1, distance / 0.33f);
            ladderRenderer.material = ladderMaterial;
            
            
        }
        // Create Lottery
        else if (jumpType == JumpType.Lottery)
        {			
            GameObject tresure = Instantiate(TreasureChest);						
            tresure.transform.localScale = new Vector3(1f, 1.5f, 1f);
            tresure.transform.parent = transform;
            tresure.transform.localPosition = Vector3.zero;
			// Lottery cells also turn on the Trap component, like Trap cells.
			GetComponent<Trap>().enabled = true;
        }
        else if (jumpType == JumpType.Trap)
        {
			GetComponent<Trap>().enabled = true;
        }

        // Intatiate the place hoder
        initPlaces();

		// Intatiate the HighLight
        if (highlighter)
        {		
            highlighterInstance = Instantiate(highlighter);
			highlighterInstance.transform.parent = transform;

			highlighterInstance.transform.localScale = new Vector3(6, 6, 1);
			highlighterInstance.transform.localEulerAngles = Vector3.zero;
			highlighterInstance.transform.localPosition= new Vector3();
				
        }
        else
        {
            // Collect to assigned player
            highlighterInstance = transform.Find("Highlighter").gameObject;
            highlighterInstance.SetActive(false);
        }

		ToggleHighlight (false);

    }

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the texture scrolls about one
	/// unit per second and wraps back to 0 at 1.
	/// </summary>
	void FixedUpdate(){

		if (ladderMaterial) {			
			textureOffsetY += Time.deltaTime;
			ladderMaterial.mainTextureOffset = new Vector2 (0, textureOffsetY);

			if (textureOffsetY >= 1) {
				textureOffsetY = 0;
			}

		}
	}

    #endregion

    /// <summary>
    /// Either path needs at least five children under the place holder; slot 0 serves a lone
    /// occupant.
    /// </summary>
    void initPlaces()
    {
        // Checks the place holder are Null (Assigned in RunTime From UI)
        if (placePrefab)
        {
            Transform placeInstance = Instantiate(placePrefab);
            placeInstance.parent = transform;
			placeInstance.localScale = new Vector3 (1, 1, 1);
			placeInstance.localEulerAngles = Vector3.zero;
			placeInstance.localPosition  = Vector3.zero;

            for (int i = 0; i < 5; i++)
            {
                places[i] = placeInstance.GetChild(i);
                places[i].GetComponent<SpriteRenderer>().enabled = false;

            }
        }
        else // Find the Assigned Place Holders 
        {
            Transform tempPlace = transform.Find("Places");
            for (int i = 0; i < 5; i++)
            {
                places[i] = tempPlace.GetChild(i);
                places[i].GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }





    /// <summary>
    /// isIn adds the player, hides the highlight and rotates the player to the cell's direction.
    /// Otherwise the player is sent toward slot 0 and removed. Then a lone occupant moves to slot
    /// 0, while two or more use slots from 1 upward; for example, three occupants go to slots 1, 2
    /// and 3.
    /// </summary>
    public void PlaceCurrentOccupents(Transform player,bool isIn)
    {

        // Update the rotation of the Player based on angled Platform Properties
        if (isIn){
            occupents.Add(player);
			// Remove the Highlighter
			ToggleHighlight(false);      

            if(playerDirection == PlayerDirection.Left)
            {
                iTween.RotateTo(player.gameObject, new Vector3(0, 270, 0), 1f);
            }
            else if (playerDirection == PlayerDirection.Right)            
            {
                iTween.RotateTo(player.gameObject, new Vector3(0, 90, 0), 1f);
            }
            else if (playerDirection == PlayerDirection.Up)
            {
                iTween.RotateTo(player.gameObject, new Vector3(0, 0, 0), 1f);
            }
            else 
            {
                iTween.RotateTo(player.gameObject, new Vector3(0, 180, 0), 1f);
            }

        }
        else
        {      
            

            iTween.MoveTo(player.gameObject, places[0].position, 0.1f);
            // Removing a player that is not in the list leaves it unchanged.
            occupents.Remove(player);
        }

        if (occupents.Count == 1)
        {
            iTween.MoveTo(occupents[0].gameObject, places[0].position, 0.5f);
        }
        else if (occupents.Count > 1)
        {
            for (int i = 0; i < occupents.Count; i++)
            {
                iTween.MoveTo(occupents[i].gameObject, places[i+1].position, 0.5f);
            }
        }

    }

	public void ToggleHighlight(bool show){
		
		 highlighterInstance.SetActive(show);

		
	}

	/// <summary>
	/// Returns the y rotation of the child named Ladder(Clone), minus 90 degrees.
	/// </summary>
	public Vector3 GetDirection(){
		return new Vector3(0,gameObject.transform.Find("Ladder(Clone)").eulerAngles.y - 90);
	}


	/// <summary>
	/// Every set, true or false, updates the animator flag and replays the face and tail bite
	/// animations; only true plays the bite sound.
	/// </summary>
	public bool isBite{

		get {
			return _isBite;
		}
		set {
			_isBite = value;

			if (snakeAnimator) {
				snakeAnimator.SetBool ("isBite", _isBite);
			}

            // Animate the Shake Face
            if (snakeFaceAnimation){
                StartCoroutine(snakeFaceAnimation.SetBiteAnimation( 0f, 1f));
                StartCoroutine(snakeTailAnimation.SetBiteAnimation(0f, 1f));
            }


            // Play when the user is bittten
            if (value){
                UIController.playOneShotSound(snakeBite);
            }

		}
	}



    #endregion

    #region direction 

    /// <summary>
    /// Splits a speed along angle. At 0 degrees H returns the full speed and V returns 0; at 90
    /// degrees it is the reverse.
    /// </summary>
    public float H(float speed)
    {
        return Mathf.Cos(Mathf.Deg2Rad * angle) * speed;
    }

    public float V(float speed)
    {
        return Mathf.Sin(Mathf.Deg2Rad * angle) * speed;
    }

    #endregion


}
