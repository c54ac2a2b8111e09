/*
 * Walks a CharacterController forward at the speed Move last gave. It also drives the Animator's
 * Run, IdleSeq, Emotion and Bite parameters. The emotion and bite coroutines set a state after a
 * delay and clear it later only when given a positive reset time. Callers must start them with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class CharacterAnimations : MonoBehaviour {

	float speed;
	Animator animator;
	CharacterController controller;

	public enum EmotionAnims {none, sad, miniCelebration, majorCelebration};

	// Use this for initialization
	void Start () {

		animator	= GetComponent<Animator>();
		controller	= GetComponent<CharacterController>();
		animator.SetBool("Run", false);
		ChangeSequence ();
		InvokeRepeating ("ChangeSequence", 2, 3);
	}

	void ChangeSequence(){
		// The integer Random.Range excludes its upper bound, so IdleSeq is 0 to 3 and the next
		// delay is 1 to 4 seconds.
		animator.SetInteger ("IdleSeq", UnityEngine.Random.Range (0, 4));
		Invoke("ChangeSequence", UnityEngine.Random.Range(1, 5));
	}

	void FixedUpdate()
	{
		Vector3 forward	= transform.TransformDirection(Vector3.forward);
		// For example, speed 0.1 gives 0.07, which is below the 0.1 threshold, so the character
		// creeps forward without Run set.
		float curspeed 	= 0.7f * speed;

		if(controller)
		{
			controller.SimpleMove(forward * curspeed);
		}
		
		animator.SetBool("Run",(curspeed > 0.1f));	
	} //FixedUpdate

	public void Move(Vector3 _playerDirection, float _speed){

		speed = _speed;
		if (transform.eulerAngles!= _playerDirection) {

			iTween.RotateTo (gameObject, _playerDirection, 1.0f); 
		}

		// Only the magnitudes of the Euler vectors are compared. Current (0,90,0) against target
		// (0,270,0) differs by 180, which is over 15, so speed is halved while the one-second
		// rotation runs.
		float directionDifference = Mathf.Abs (transform.eulerAngles.magnitude -_playerDirection.magnitude);

		if (directionDifference > 15) {

			speed = _speed /2;
		}
	}

	public IEnumerator SetEmotion(EmotionAnims emotion, float startTimeInSec = 0f, float resetTimeInSec = 0f){

		yield return new WaitForSeconds (startTimeInSec);
		animator.SetInteger ("Emotion", (int)emotion);
		// A zero or negative reset time leaves the emotion set until another call changes it.
		if (resetTimeInSec > 0f) {
			yield return new WaitForSeconds (resetTimeInSec);
			animator.SetInteger ("Emotion", (int)EmotionAnims.none);
		}
	}

	public IEnumerator SetBiteAnimation(float startTimeInSec = 0f, float resetTimeInSec = 0f){

		yield return new WaitForSeconds (startTimeInSec);
		animator.SetBool ("Bite", true);
		if (resetTimeInSec > 0f) {
			yield return new WaitForSeconds (resetTimeInSec);
			animator.SetBool ("Bite", false);
		}
	}


}
