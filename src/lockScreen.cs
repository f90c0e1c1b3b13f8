/*
 * Toggles cursor lock and a pause menu on each fresh press of p, and draws the menu with reload
 * and level-select buttons.
 */
using UnityEngine;

public class lockScreen : MonoBehaviour {


internal bool locked = true;

private bool showMenu = false;
/// <summary>
/// Holding p toggles only once; the flag clears when p is released.
/// </summary>
private bool lastclicked = false;

public void Update (){
if (Input.GetKey("p") && !lastclicked)
{
				locked = !locked;
				lastclicked = true;
				showMenu = !showMenu;


}

if (!Input.GetKey("p"))
				lastclicked = false;

// Applied every frame, so a change to locked from win takes effect here.
Screen.lockCursor = locked;
}

public void OnGUI (){
int buttonWidth = Screen.width / 2;
int buttonHeight = Screen.height / 2;
int dBHeight = buttonHeight / 3;

int menuTop = (Screen.height/2) - ( buttonHeight / 2);
int menuLeft = (Screen.width / 2) - (buttonWidth / 2);

if (showMenu)
{
	GUI.Box(new Rect(menuLeft, menuTop, buttonWidth, buttonHeight), "Pause Menu");

	if (GUI.Button(new Rect(menuLeft + 10, menuTop + 30, buttonWidth - 20, dBHeight), "Reload"))
				Application.LoadLevel(Application.loadedLevel);

	if (GUI.Button(new Rect(menuLeft + 10, menuTop + dBHeight + 60, buttonWidth - 20, dBHeight), "Level Select"))
				Application.LoadLevel("confined");
			}
}

public void Main (){ }
}
