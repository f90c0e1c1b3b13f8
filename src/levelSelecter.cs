using UnityEngine;

public class levelSelecter : MonoBehaviour {
public string[] levelNames = new string[] {"level1", "level2", "level3", "testing", "credits"};

public string title = "Select a level";

public int buttonGap = 20;
private int numLevels;

public void OnGUI (){
numLevels = levelNames.Length;

int boxWidth = Screen.width / 2;
// The height left after the gaps is shared by the buttons: with a height of 600, five levels and a
// gap of 20, each button is (600 - 120) / 5 = 96 pixels tall.
int buttonSize = (Screen.height - buttonGap * (numLevels + 1)) / numLevels;

int borderSize = 20;
// One gap above each button plus one trailing gap below the last.
int boxHeight = (buttonSize * numLevels) + (buttonGap * (numLevels + 1));
int boxLeft = (Screen.width / 2) - ((boxWidth + borderSize) / 2);
int boxTop = (Screen.height / 2) - (boxHeight / 2);
GUI.BeginGroup(new Rect(boxLeft, boxTop, boxWidth + borderSize, boxHeight));
GUI.Box(new Rect(0,0, boxWidth + borderSize, boxHeight), title);
int curHeight = buttonGap;
// Buttons are inset by half the border, so the extra border width is split evenly on both sides.
int buttonLeft = borderSize / 2;
for (var i = 0; i < numLevels; i++){
string label = levelNames[i];
if (GUI.Button(new Rect (buttonLeft, curHeight, boxWidth, buttonSize), label))
Application.LoadLevel(label);
curHeight += (buttonSize + buttonGap);
}
GUI.EndGroup();
	
}

public void Main (){ }
}
