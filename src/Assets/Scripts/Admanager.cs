using UnityEngine;

public class Admanager : MonoBehaviour {

	public static Admanager Instance;

	void Awake(){
		Instance = this;
	}

	public void ShowAD(){
		using(AndroidJavaClass js = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject statManager = js.GetStatic<AndroidJavaObject> ("currentActivity")){
				statManager.Call("ShowAD");
			}
		}
	}

	//purchase callback;
	public void BuyPlanePaySuccess(string planeNumber){
		Store_Manager.instance.BuyPlaneSuccess(planeNumber);
	}
}
