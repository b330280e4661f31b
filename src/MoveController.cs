/*
 * Turns the on-screen stick named "Myjoystick" into MyInput's four static direction flags, which
 * Player reads through MyInput's getters. OnEnable and OnDisable add and remove the same handlers
 * on the static events, so none stay registered while the component is disabled; the button
 * handlers do nothing. Releasing the stick clears all four flags.
 */
using UnityEngine;
public class MoveController:MonoBehaviour
{
	void OnEnable()
	{
		EasyJoystick.On_JoystickMove+=OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd+=OnJoystickMoveEnd;
		
		EasyButton.On_ButtonDown+=On_ButtonDown;
		EasyButton.On_ButtonUp+=On_ButtonUp;
	}
	void OnDisable()
	{
		EasyJoystick.On_JoystickMove-=OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=OnJoystickMoveEnd;
		
		EasyButton.On_ButtonDown-=On_ButtonDown;
		EasyButton.On_ButtonUp-=On_ButtonUp;
	}
	void On_ButtonDown(string buttonName){
	}
	void On_ButtonUp(string buttonName){
	}
	void OnJoystickMoveEnd(MovingJoystick move)
	{
		if(move.joystickName=="Myjoystick"){
			MyInput.Left=false;
			MyInput.Right=false;
			MyInput.Up=false;
			MyInput.Down=false;
		}
	}
	
	void OnJoystickMove(MovingJoystick move)
	{
		if(move.joystickName!="Myjoystick"){
			return;
		}
		float dirX=move.joystickAxis.x;
		float dirY=move.joystickAxis.y;
		
		float DEAD_ZONE=0.2f;
		
		// A centred stick leaves the flags as they were. x or y inside the dead zone (-0.2 to 0.2)
		// changes neither of its two flags.
		if(dirY!=0||dirX!=0){
			// Each axis sets its pair together, so opposite flags are never both set here; x =
			// -0.5 sets Left and clears Right.
			if(dirX<-DEAD_ZONE){
				MyInput.Left=true;
				MyInput.Right=false;
			}else if(dirX>DEAD_ZONE){
				MyInput.Left=false;
				MyInput.Right=true;
			}
			if(dirY<-DEAD_ZONE){
				MyInput.Up=false;
				MyInput.Down=true;
			}else if(dirY>DEAD_ZONE){
				MyInput.Up=true;
				MyInput.Down=false;
			}
		}
	}
}
