/*
 * Points a SmoothFollow component at one of three camera references: a fixed default view, a
 * follow reference, or a celebration close-up. The camera mode is static and SwitchCamera toggles
 * it. The static methods reach the component through the instance stored in Start, so they need
 * Start to have run first.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class CameraController : MonoBehaviour {

	static CameraController instance = null;
	private enum CameraMode {Default, Follow};
	private static CameraMode cameraMode;
	private static Transform target;
	private static float cameraRefY;

	public Transform cameraRefDefault;
	public Transform cameraRefFollow;
	private SmoothFollow smoothFollow;
	public float followDistance = 6f; 
	public float followHeight = 6f;

	// Use this for initialization
	void Start () {
		instance = this;
		smoothFollow = GetComponent<SmoothFollow>();
		cameraMode = CameraMode.Default;
		// DefaultView is applied 0.2 seconds after Start, called by name through Invoke.
		Invoke("DefaultView", 0.2f);
	}

	void FixedUpdate () {
	}

	public void SwitchCamera(){

		if (cameraMode == CameraMode.Default) {
			cameraMode = CameraMode.Follow;

			smoothFollow.target = cameraRefFollow;
			smoothFollow.distance = followDistance;
			smoothFollow.height = followHeight;

		} else if (cameraMode == CameraMode.Follow) {
			cameraMode = CameraMode.Default;
			DefaultView();
		}
	}	

	public void DefaultView(){

		instance.smoothFollow.target = instance.cameraRefDefault;
		// With zero distance and height, SmoothFollow brings the camera onto the default reference
		// itself rather than behind or above it.
		instance.smoothFollow.distance = 0;
		instance.smoothFollow.height = 0f;
	}

	public static void Follow(Transform cameraRef){

		instance.cameraRefFollow = cameraRef;

		// The new reference is always stored. It only becomes the target right away in Follow
		// mode; in Default mode it takes effect on the next SwitchCamera.
		if (cameraMode == CameraMode.Follow) {
			instance.smoothFollow.target = instance.cameraRefFollow;
		}
	}

	public static void CelebrationFocus(Transform cameraRef){

		instance.smoothFollow.target = cameraRef;
		instance.smoothFollow.distance = 4f;
		instance.smoothFollow.height = 0f;
		// The camera mode is left unchanged here. The damping and look-at values set below are not
		// restored by SwitchCamera or DefaultView.
		instance.smoothFollow.rotationDamping = 50f;
		instance.smoothFollow.heightDamping = 5f;
		instance.smoothFollow.distanceDamping = 1f;
		instance.smoothFollow.isLookAt = true;
	}



}
