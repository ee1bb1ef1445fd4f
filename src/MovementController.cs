/*
 * Records the on-screen joystick axis while enabled and reacts to touch and button events; the
 * Exit button loads the StartMenu scene.
 */
using UnityEngine;

public class MovementController : MonoBehaviour
{
	
	public Vector2 joystickAxis = Vector2.zero;
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The events are static, so handlers are attached here and removed in OnDisable to stop calls
	/// while the component is off.
	/// </summary>
	void OnEnable(){
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
		EasyButton.On_ButtonUp += On_ButtonUp;
		EasyTouch.On_TouchStart+=On_TouchStart;
	}
	
	
	void OnDisable(){
		Debug.Log("OnDisable");
		EasyJoystick.On_JoystickMove-=On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=On_JoystickMoveEnd;
		EasyButton.On_ButtonUp-=On_ButtonUp;
		EasyTouch.On_TouchStart-=On_TouchStart;
	}
	
	
	/// <summary>
	/// Removing a handler that is not attached leaves the event unchanged.
	/// </summary>
	void OnDestroy(){
		Debug.Log("OnDestroy");
		EasyJoystick.On_JoystickMove-=On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=On_JoystickMoveEnd;
		EasyButton.On_ButtonUp-=On_ButtonUp;
		EasyTouch.On_TouchStart-=On_TouchStart;
	}
	
	
	void On_JoystickMove(MovingJoystick move)
	{
		Debug.Log("On_JoystickMove:" + move);
		joystickAxis=move.joystickAxis;
	}
	
	public void On_TouchStart(Gesture gesture){
            Debug.Log("Touch in "+gesture.position);
    }
    
	/// <summary>
	/// joystickAxis is left at its last value when the stick is released.
	/// </summary>
	void On_JoystickMoveEnd(MovingJoystick move)
	{
		Debug.Log("On_JoystickMoveEnd:" + move);
	}
	
	void On_ButtonUp(string buttonName)
	{
		if (buttonName == "Exit")Application.LoadLevel("StartMenu");
	}
}
