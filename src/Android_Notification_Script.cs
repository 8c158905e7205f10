using UnityEngine;

public class Android_Notification_Script : MonoBehaviour {

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
#if UNITY_ANDROID
		// Register.
		AndroidNotificationManager.instance.SetNotification( 1, 3, "App_Icon" , "Hurry Up!!", "We have a crazy bonus today, come and join us now" , "hello" );
#endif
	}
	

}
