/*
 * Routes steering input to GameManager according to the stored control mode. On-screen left, right
 * and centre presses pass through only in mode 0, and EasyTouch swipe ends only in mode 1. The
 * mode is read from PlayerPrefs on Awake and can be overridden with ForceControls.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	
	internal static InputManager instance;
	
	Rigidbody playerRigidBody;
	Transform playerTransform;
	//0 touch
	//1 swipe
	public int inputControls;
	
	void Awake(){
		instance = this;
		UseDefaultControls();
		
	}
	
	public void UseDefaultControls(){
		// A missing key reads as 0, so a fresh install uses touch controls.
		inputControls = PlayerPrefs.GetInt("sterring");
	}
	
	public void	ForceControls(int controlType){
		inputControls = controlType;
	}
	
	public void PressLeft() {
		if(inputControls == 0)
			GameManager.instance.PressLeft();
	}
	
	public void PressRight() {
		
		if(inputControls == 0)
			GameManager.instance.PressRight();
	}
	
	public void PressCenter() {
		if(inputControls == 0)
			GameManager.instance.PressCenter();
	}
	
	public void InitControls(){
		
			inputControls = PlayerPrefs.GetInt("sterring");
			
	}
	
	
	void OnEnable() {
		
		// Handlers are added in OnEnable and removed in OnDisable and OnDestroy, so the static
		// EasyTouch events never call a disabled or destroyed manager. Removing a handler twice is
		// harmless.
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;

	}
	
	void OnDisable() {
		UnsubscribeEvent();
	}

	void OnDestroy() {
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent() {
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	void On_SwipeStart( Gesture gesture)
	{
		if(inputControls == 1){
		}
	}
	
	void On_Swipe( Gesture gesture )
	{
		if(inputControls == 1){
		}
	}
	
	void On_SwipeEnd( Gesture gesture )
	{
		if(inputControls == 1){
			// Only left and right swipes steer; any other swipe direction is ignored.
			if(gesture.swipe == EasyTouch.SwipeType.Left) {
				GameManager.instance.PressLeft();	
			}else if(gesture.swipe == EasyTouch.SwipeType.Right) {
				GameManager.instance.PressRight();	
			}
		}
	}
	
	void OnMouseDown() {
		if(GameManager.instance.gameState == GameState.Playing){
		}
	}

	void Update () {

		
		if(Input.GetMouseButtonDown(0)){

		}
		
		if(Input.GetKey(KeyCode.Escape)){
		   
		}

	}
}
