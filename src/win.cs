/*
 * When an object carrying gravityGun enters this trigger, shows a congratulations box and unlocks
 * the cursor. The box's OK button loads the confined scene.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class win : MonoBehaviour {


private bool showMenu = false;
private CharacterController controller;

public void OnTriggerEnter (Collider other){

	if (other.GetComponent(typeof(gravityGun)))
	{

		showMenu = true;
		// Requires a lockScreen on this object; its Update then applies the unlocked state.
		lockScreen screenLock = (lockScreen)GetComponent(typeof(lockScreen));
		screenLock.locked = false;
  	}
}

public void OnGUI (){
int buttonWidth = Screen.width / 2;
int buttonHeight = Screen.height / 2;
int dBWidth = buttonWidth - 20;
int dBHeight = buttonHeight - 40;

int winTop = (Screen.height/2) - (buttonHeight / 2);
int winLeft = (Screen.width / 2) - (buttonWidth / 2);

if (showMenu)
{
	GUI.Box(new Rect(winLeft, winTop, buttonWidth, buttonHeight), "Congratulations!");

	if (GUI.Button(new Rect(winLeft + 10, winTop + 30, dBWidth, dBHeight), "OK"))
				Application.LoadLevel("confined");
			}
}

public void Main (){ }
}
