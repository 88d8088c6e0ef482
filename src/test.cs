/*
 * Draws a label reading network off while the device reports no internet reachability; Play only
 * logs.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
    string status = "network off";
	public bool paused;

	void OnGUI()
	{
        if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
        {
            GUI.Label(new Rect(100, 100, 50, 30), status);
        }
	}
	void Play()
	{
		Debug.Log("Play btn pressed");
	}


}
