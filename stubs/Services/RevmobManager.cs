// Stand-in for the ad service's manager: it shows no ads, it prints what would show.
using UnityEngine;

public class RevmobManager : MonoBehaviour
{
	public static bool isadDisable;

	public void ShowBanner(int size)
	{
		Engine.Print("ad banner: " + size);
	}

	public void DisableAds()
	{
		Engine.Print("ads hidden");
	}
}
