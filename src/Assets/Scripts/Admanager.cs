/*
 * Bridges the menu to the Android activity: ShowAD calls the activity's ShowAD method, and
 * BuyPlanePaySuccess passes a purchased plane number on to Store_Manager.
 */
using UnityEngine;

public class Admanager : MonoBehaviour {

	public static Admanager Instance;

	void Awake(){
		Instance = this;
	}

	public void ShowAD(){
		using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")){
				currentActivity.Call("ShowAD");
			}
		}
	}

	//purchase callback;
	public void BuyPlanePaySuccess(string planeNumber){
		Store_Manager.instance.BuyPlaneSuccess(planeNumber);
	}
}
