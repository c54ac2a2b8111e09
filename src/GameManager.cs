using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


// First Scene is runningg
public class GameManager : MonoBehaviour
{

	// Used for Singletoning
	public static GameManager instance = null;

	// Player for Selection Field 
	static public string[] names = new string[4];
	/// <summary>
	/// Four slots, one for each possible player. Indices line up with turn order.
	/// </summary>
	static public GameObject[] selectedCharacters = new GameObject[4];
    static public int[] selectedCharacterIDs = new int[]{0,1,2,3};

	static public int selectedDice = 0;
	static public int selectedLevel = 0;
    static public bool resumeGame = false;

	#region Private Fields 

	// Static Fields
	// Use for Play state 
	static private bool _isPause = false;
	static private bool _isMute = false;
	static private int _GemCount = 0;
	static private PlayMode _playMode ;

	#endregion


	#region Methods 

	/// <summary>
	/// Keeps one instance that survives scene loads; any later copy destroys itself.
	/// </summary>
	private void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}


		DontDestroyOnLoad (gameObject);
	}

	private void Start(){
        playMode = PlayMode.Two;
		GetGameData ();
	}


	#endregion

	public void setPlayMode(int p_mode){
	    playMode = (PlayMode)p_mode;
	}


	// Getting the Player Data available in PlayerPrefs
	static public void GetGameData(){

		// Getting Previous Version 
		string version = PlayerPrefs.GetString ("Version");

		// It is the first time the app launched
		if (string.IsNullOrEmpty (version)) {

			// First Launch
			version = Application.version;
			SetVersionData (version);

			// Get Intital Gem
			GemCount = 15;

			// SetMute
			isMute  = false;
		}else{

			GemCount = PlayerPrefs.GetInt ("Gem");

			// The stored and current app versions are compared part by part (1.10 is newer than
			// 1.9); a lone number counts as <n>.0.
			if (ParseVersion (version) < ParseVersion (Application.version)) {

				// Upate to new game Version will have default Setting

				isMute =  false;
				SetVersionData (Application.version);

			} else {

				// Gettig from prefs
				isMute = (PlayerPrefs.GetString ("isMute") == "true");
			}

		}
        // Get Session Data 
        SessionManager.GetSession();

	}

	static public void SetVersionData(string _version){
		PlayerPrefs.SetString ("Version", _version);
	}

	static System.Version ParseVersion(string _version){
		return new System.Version (_version.Contains (".") ? _version : _version + ".0");
	}

	/// <summary>
	/// Every write is saved to PlayerPrefs at once.
	/// </summary>
	static public int GemCount {

		get {

			return _GemCount;
		}

		set {
			_GemCount = value;
			PlayerPrefs.SetInt ("Gem", _GemCount);

		}
	}

	static public PlayMode playMode{
		get {
			return _playMode;
		}

		set {
			_playMode = value;
		}
	}



	/// <summary>
	/// Pausing freezes Time.timeScale, which stops Invoke timers, WaitForSeconds and physics.
	/// </summary>
	static public bool isPause {

        get {
            return _isPause;
        }

		set {
			if (value) {
				Time.timeScale = 0;
			} else {

				Time.timeScale = 1;
			}
		
			_isPause = value;
		}
	}

	static public bool isMute{

		get {
			return _isMute;
		}
		set {

			_isMute = value;

			if (_isMute) {
				PlayerPrefs.SetString ("isMute", "true");

			} else {
				PlayerPrefs.SetString ("isMute", "false");
			}
		}
	}
}
