/*
 * A debug launch screen drawn with immediate-mode GUI. One button loads TestScene directly.
 * Another fills GameData with fixed editor-mode player values and resources, then loads the same
 * scene. Two text fields edit the device string and the user name.
 */
using UnityEngine;
public class NextScene : MonoBehaviour {
    string deviceunique;
	
	string username;
	void Start()
	{
		// The device string is read once at start. After that it changes only through the clear
		// button and the first text field.
		deviceunique = GameSystemInfo.DeviceUnique;
		username = string.Empty;
	}
	
    void OnGUI() {
        if(GUI.Button(new Rect(10, 80, 100, 100), "net"))
        {
            Application.LoadLevel("TestScene");
						
        }
		if(GUI.Button(new Rect(220, 10, 50, 20),"clear"))
		{
			deviceunique = string.Empty;
		}
        if(GUI.Button(new Rect(10, 220, 100, 100), "Editor"))
		{			
			GameData.instance.isEditor = true;
			
			GameData.instance.PlayerLevel = 1;
			GameData.instance.UserID = 0;
			GameData.instance.PlayerName = "11";
            GameData.instance.PlayerLevel = 10;
            GameData.instance.PlayerExp = 1;
            GameData.instance.Gold = 100000;
            GameData.instance.Crystal = 100000;
            GameData.instance.Cash = 100000;
            GameData.instance.People = 100000;

            GameData.instance.Max_Gold = 10000000;
            GameData.instance.Max_Crystal = 10000000;
            GameData.instance.Max_People = 10000000;
			GameData.instance.TotalQueues = 2;
			GameData.instance.Honor = 1111;
            GameData.instance.UsedMaxBuildID = 1;
			
            Application.LoadLevel("TestScene");
			GameData.instance.PlayerDataInit();
			
        }
        // OnGUI runs again on every GUI event, so each field's returned string is stored back into
        // its member. Without that assignment, typed text would be lost on the next redraw.
        deviceunique = GUI.TextField(new Rect(10, 10, 200, 20), deviceunique, 100);
        username = GUI.TextField(new Rect(10, 40, 200, 20), username, 100);
    }
}
