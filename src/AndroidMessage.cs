using UnityEngine;
using System.Collections;

public class AndroidMessage : MonoBehaviour
{
	/// <summary>
	/// 桥梁交互类
	/// </summary>
	private AndroidJavaClass agent;
	/// <summary>
	/// 广告关闭标识
	/// </summary>
	public static bool isADShow=false; 

	/// <summary>
	/// 若未播放广告的红包数
	/// </summary>
	private int redAd_number=0;
	/// <summary>
	/// 可领全部红包数
	/// </summary>
	private int ad_number=0;

	/// <summary>
	/// 本机UnityApk即打包为UnityApk时为true,main为false
	/// </summary>
	public bool isUnityApk=false;

	#region 单例

	void Awake ()
	{
		// This object is kept across scene loads.
		DontDestroyOnLoad (this);
	}

	#endregion

	#region Private

	/// <summary>
	/// The JAV a_ CLASS.
	/// </summary>
	private static string JAVA_CLASS = string.Empty;
	/// <summary>
	/// The UNTIF y_ CLASS.
	/// </summary>
	private static string UNTIFY_CLASS = "com.unity3d.player.UnityPlayer";

	IEnumerator Start ()
	{
		// The Java class name is read from GameAttribute only after login finishes, so agent stays
		// null until then.
		while (!GameLogin.isDown) {
			yield return 0;
		}

		if (isUnityApk) {
			yield return 0;
		}

		JAVA_CLASS = GameAttribute.GetMe ().ClassName;
		Debug.Log ("JAVA_CLASS=" + JAVA_CLASS);


		if (agent == null) {
			agent = new AndroidJavaClass (JAVA_CLASS);
		}
	}

	void Update ()
	{

		if (isUnityApk) {
			return;
		}

		if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("KeyCode.Escape");
			// The flag is set before the host is asked, even when no ad ends up shown.
			isADShow = true;
			if (!GameAttribute.GetMe ().GetAndroidMessage ().UnityMessage_ShowAD ("7")) {
				return;
			}


		}


	}
	#endregion watch广告主调用


	#region 积分 用户购买相关
	/// <summary>
	/// Androids the message add score.
	/// </summary>
	/// <param name="score">Score.</param>
	public void AndroidMessageAddScore (string score)
	{
	
		Debug.Log ("AndroidMessageAddScore");
		// When isUnityApk is true, the host call is skipped here and in the other message methods.
		if (isUnityApk) {
			return;
		}
		// Text that does not parse leaves s at 0, so the saved total is unchanged.
		int s=0;
		int.TryParse (score, out s);

		PlayerData.GetMe ().TotleScore += s;
		PlayerData.GetMe ().SaveMe.SavePlayerData ();

	}

	public void AndroidMessageNoAd(string id){
	
		Debug.Log ("AndroidMessageNoAd");
		if (isUnityApk) {
			return;
		}
		// This is saved as 1, and from then on UnityMessage_ShowAD returns true without calling
		// the host.
		PlayerData.GetMe ().NoAd = 1;
		PlayerData.GetMe ().SaveMe.SavePlayerData ();
	
	}

	#endregion

	#region airpush各种广告 积分墙等

	/// <summary>
	/// Unitys the message_ show cb.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void UnityMessage_ShowCb (int isShow)
	{
		Debug.Log ("UnityMessage_ShowCb=" + isShow);
		if (isUnityApk) {
			return;
		}
		//判断奖励广告
		agent.CallStatic ("UnityMessage_ShowCb", isShow.ToString ());
	}

	/// <summary>
	/// Unitys the message_ buy score.
	/// </summary>
	/// <param name="ItemId">Item identifier.</param>
	public void UnityMessage_BuyScore (string ItemId)
	{
		Debug.Log ("UnityMessage_BuyScore=" + ItemId);
		if (isUnityApk) {
			return;
		}
		agent.CallStatic ("UnityMessage_BuyScore", ItemId);
	}

	//双广告显示方式
	/// <summary>
	/// Unitys the message_ show AD.
	/// </summary>
	/// <returns><c>true</c>, if message_ show AD was unitysed, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool UnityMessage_ShowAD (string id)
	{
		Debug.Log ("UnityMessage_ShowAD");
		// NoAd is checked first, and in both early cases true is returned with no ad shown.
		if (PlayerData.GetMe ().NoAd == 1) {
			return true;
		}
		if (isUnityApk) {
			return true;
		}

		return agent.CallStatic<bool> ("UnityMessage_ShowAD", id);
	}

	//独家定制视频

	/// <summary>
	/// Unitys the message_ Free_ad.
	/// </summary>
	/// <param name="Score">Score.</param>
	/// <param name="whitchPanel">Whitch panel.</param>
	public void UnityMessage_Free_ad (int Score, string whitchPanel)
	{
		Debug.Log ("UnityMessage_Free_ad");
		if (isUnityApk) {
			return;
		}
		isADShow = true;
		// The host method is named UnityMessage_Free, not UnityMessage_Free_ad.
		agent.CallStatic ("UnityMessage_Free", Score.ToString (), whitchPanel);
	}

	/// <summary>
	/// 利用JNI退出游戏
	/// </summary>
	private void ExitGame ()
	{
		Debug.Log ("ExitGame");

		if (isUnityApk) {
			return;
		}
		agent.CallStatic ("ExitGame");

	}

	/// <summary>
	/// Unitys the message_ on pause.
	/// </summary>
	/// <param name="temp">Temp.</param>
	public void UnityMessage_OnPause (string temp)
	{
		Debug.Log ("UnityMessage_OnPause");
		if (isUnityApk) {
			return;
		}
	}

	public void IsPlayVideo(string temp){
		if (isUnityApk) {
			return;
		}
		//是否正在播放视频
		isADShow =true;
	
	}

	public void UnityMessage_ad_forlevel ()
	{
	}



	#endregion
}
