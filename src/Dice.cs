/*
 * Runs the physical die. A click resets it to its start point and launches it with random spin and
 * upward speed. Once it lies still on the board, OnCollisionStay reads which face touches the
 * board and passes that value to GameController.setNextTarget. diceActive is the static gate that
 * lets one throw through; landing rules set it true again. DiceValue skips the physics and submits
 * a fixed value.
 */
using UnityEngine;

public class Dice : MonoBehaviour
{
	public static bool debugMode=false;
	
	Rigidbody _rigidbody;
	Vector3 initPos;
	
	//Influencial audio clips
	public AudioClip diceRoll;
	
	GameController gameController;
	UIController uicontroller;
	
	Vector3 collisionNormal;
	Vector3 transformVectorUP;
	Vector3 transformVectorForward;
	Vector3 transformVectorRight;
	
	private int RandomNegPos
	{
		get
		{
		// Random.Range(-3,3) returns -3..2, three negative and three non-negative values, so -1
		// and 1 are equally likely.
		if(Random.Range(-3,3)<0)
		{
			return -1;
		}
		else
		{
			return 1;
		}	
		}
	}
	
	void Start()
	{
		_rigidbody=GetComponent<Rigidbody>();
		initPos=transform.position;
		gameController=GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		uicontroller=GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
		
		DiceReset();
	}
	
	public static bool diceActive=true;
	
	public void OnMouseDown()
	{
		debugMode=false;
		// Restores low spin drag, since touching the board raises it to 8 so the die settles
		// quickly.
		_rigidbody.angularDrag=0.05f;
		ThrowDice();
	}
	
	public void DiceReset()
	{
		transform.position=initPos;
		_rigidbody.useGravity=false;
		_rigidbody.velocity=Vector3.zero;
	}
	
	public void ThrowDice()
	{
		if(diceActive && !GameController.isGameHalt && !debugMode)
		{
		DiceReset();
		
		// Each axis gets a torque of 50..99 with a random sign.
		Vector3 torqueVector=new Vector3(Random.Range(50,100)*RandomNegPos, Random.Range(50,100)*RandomNegPos, Random.Range(50,100)*RandomNegPos);
		
		_rigidbody.AddTorque(torqueVector);
		
		_rigidbody.velocity=new Vector3(0,Random.Range(6,8));
		
		_rigidbody.useGravity=true;
		
		// Clearing the gate makes further clicks do nothing until landing rules re-arm it; the
		// instruction panel below is hidden whether or not a throw happened.
		diceActive=false;
		}
		
		uicontroller.hideUIElemets((int)UIController.UIElements.instructionPanel);
	}
	void OnCollisionStay(Collision collision)
	{
		// The face is read only once the rigidbody sleeps, that is, after the die has stopped
		// rolling.
		if(collision.gameObject.tag=="LuduBoard" && _rigidbody.IsSleeping())
		{
			
			collisionNormal=this.transform.TransformDirection(collision.contacts[0].normal);
			
			transformVectorUP=this.transform.TransformDirection(this.transform.up);
			transformVectorForward=this.transform.TransformDirection(this.transform.forward);
			transformVectorRight=this.transform.TransformDirection(this.transform.right);
			
			int rawValue=0;
			
				 // The contact normal is compared with each local axis and its opposite to within
				 // 0.001, and each match gives a fixed face value.
				 if(vectorCompare(collisionNormal,transformVectorUP)){rawValue=6;} 
			else if(vectorCompare(collisionNormal,-transformVectorUP)){rawValue=5;} 
			else if(vectorCompare(collisionNormal,transformVectorForward)){rawValue=1;} 
			else if(vectorCompare(collisionNormal,-transformVectorForward)){rawValue=4;} 
			else if(vectorCompare(collisionNormal,transformVectorRight)){rawValue=2;} 
			else if(vectorCompare(collisionNormal,-transformVectorRight)){rawValue=3;} 
			else
			{
				print("Not assesable");
				// When no axis lines up, a small torque sets the die moving again so it can be
				// read after it settles.
				_rigidbody.AddTorque(new Vector3(5,5,5));
				return;
			}
			
			gameController.setNextTarget(rawValue);
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="LuduBoard")
		{
			UIController.playOneShotSound(diceRoll);
			_rigidbody.angularDrag=8;
		}	
	}
	
	bool vectorCompare(Vector3 v1, Vector3 v2)
	{
		if(Vector3.Distance(v1,v2)<0.001f)
		{
			return true;
		}
		else return false;
	}
	
	public void DiceValue(int value)
	{
		// Setting debugMode makes ThrowDice refuse until the next click clears it.
		debugMode=true;
		gameController.setNextTarget(value);	
	}
}
