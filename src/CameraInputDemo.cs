/*
 * Holds an object on its spline path until the player presses Up. Start begins the splineMove
 * tween and pauses it at once. Update resumes it on UpArrow while it is stopped. OnGUI shows
 * infoText only while stopped, and ShowInformation replaces that text.
 */
using UnityEngine;
using DG.Tweening;
using SWS;

public class CameraInputDemo : MonoBehaviour {
	
	private splineMove myMove;
	
	public string infoText = "Welcome to this customized input example";
	
	void Start () {
		myMove = gameObject.GetComponent<splineMove>();
		myMove.StartMove();
		myMove.Pause(0);
	}
	
	void Update () 
	{
		if (myMove.tween == null || myMove.tween.IsPlaying()){
			return;
		}
		if (Input.GetKeyDown(KeyCode.UpArrow)){
			myMove.Resume();
		}
	}
	
	void OnGUI()
	{
		if (myMove.tween != null && myMove.tween.IsPlaying()){
			return;
		}
		
		GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
		Rect outputRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
		GUI.Label(outputRect, infoText);
	}
	
	public void ShowInformation(string text)
	{
		infoText = text;
	}

}
