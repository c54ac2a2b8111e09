/*
 * Saves and restores a game in progress through PlayerPrefs. SaveSession flattens each piece into
 * one string, stores it with play mode and level, and then calls GetSession. GetSession parses
 * that string back into playerProfiles and sets sessionData. clearSessionData deletes the keys, so
 * a later GetSession finds no session.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SessionManager : MonoBehaviour
{
	public static bool sessionData=false;
	
	/// <summary>
	/// Rebuilt on each GetSession, with one entry per saved player in saved order.
	/// </summary>
	public static  List<PlayerProfile> playerProfiles=new List<PlayerProfile>();
	public static int playMode=0;
	public static int selectedLevel=0;
	
	public string testXML;
	static string sessionString=string.Empty;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public static void SaveSession(List<CharecterMovement> characterMovement)
	{
		print("saving....."+GameController.currentTurn);
		
		sessionString=string.Empty;
		
		playMode=(int)GameManager.playMode;
		selectedLevel=GameManager.selectedLevel;
		
		for(int i=0; i<GameController.instance.numOfPlayer();i++)
		{
			// Each player becomes "index,name,posIndex,hasTurn,isPlayable,completionOrder,isAuto",
			// with records joined by ';', for example
			// "0,P1,12,True,True,4,False;1,P2,7,False,True,4,True"; booleans print as True/False,
			// which GetSession matches exactly.
			sessionString+=
				i.ToString()+','
				+characterMovement[i].playerName+','
				+characterMovement[i].posIndex+','
				+(GameController.currentTurn==i)+','
				+characterMovement[i].isPlayable+','
				+characterMovement[i].completionOrder+','
				+characterMovement[i].isAuto+';';
		}
		
		// Drops the trailing ';' so Split in GetSession yields no empty record.
		sessionString=sessionString.Remove(sessionString.Length-1);
		print(sessionString);
		
		//save in player prefs
		PlayerPrefs.SetInt("playMode",playMode);
		PlayerPrefs.SetInt("selectedLevel",selectedLevel);
		PlayerPrefs.SetString("sessionString",sessionString);
		
		//read from player prefs
		GetSession();
	}
	
	public static void GetSession()
	{
		//clear previuos data
		playerProfiles.Clear();
		
		// Missing keys give an empty string, playMode 5 and level 0; only a non-empty string
		// counts as session data.
		sessionString=PlayerPrefs.GetString("sessionString");
		playMode=PlayerPrefs.GetInt("playMode",5);
		selectedLevel=PlayerPrefs.GetInt("selectedLevel",0);
		
		if(!string.IsNullOrEmpty(sessionString))
		{
			string[] players=sessionString.Split(';');
			
			for(int i=0; i<players.Length;i++)
			{
				PlayerProfile profile=new PlayerProfile();
				// Field positions must match SaveSession's order, so names must not contain ',' or
				// ';'.
				profile.index=int.Parse(players[i].Split(',')[0]);
				profile.name=players[i].Split(',')[1];
				profile.position=int.Parse(players[i].Split(',')[2]);
				profile.currentTurn=players[i].Split(',')[3]=="True";
				profile.isPlayable=players[i].Split(',')[4]=="True";
				profile.completionOrder=int.Parse(players[i].Split(',')[5]);
				profile.isAuto=players[i].Split(',')[6]=="True";
				
				playerProfiles.Add(profile);
			}
			sessionData=true;
		}
		else
		{
			sessionData=false;
		}
	}
	
	public static void clearSessionData()
	{
		sessionData=false;
		PlayerPrefs.DeleteKey ("sessionString");
		PlayerPrefs.DeleteKey ("playMode");
		PlayerPrefs.DeleteKey ("selectedLevel");
	}
	
	void ParseXML()
	{
		XmlDocument xmlDoc = new XmlDocument();
		// Turns off resolution of external resources while loading testXML; the Replace removes
		// literal backslash-n sequences.
		xmlDoc.XmlResolver = null;
		print(testXML.Replace("\\n", string.Empty));
		xmlDoc.LoadXml(testXML.Replace("\\n", string.Empty));
		XmlNodeList playerList = xmlDoc.GetElementsByTagName("Player");
		print(playerList[0].InnerText);
	}
}
public class PlayerProfile
{
	public int index;
	public string name=string.Empty;
	public int position=-1;
	public bool currentTurn=false;
	public bool isPlayable=false;
	/// <summary>
	/// Same finishing-rank default as a piece that has not finished.
	/// </summary>
	public int completionOrder=4;
	public bool isAuto=false;
}
