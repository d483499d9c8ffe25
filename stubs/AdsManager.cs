// Stand-in for the ad service that the game calls, and for its plug-in's namespace AdmobMono
// (imported by GUIManager, nothing in it called). No ad is shown here: a request is only logged.
using UnityEngine;

namespace AdmobMono { }

public class AdsManager : MonoBehaviour
{
	private static AdsManager instance;
	public static AdsManager Instance { get { return instance; } }

	void Awake () { instance = this; }

	public void ShowUnityAdmobHeyzap () { Debug.Log ("Ad requested (stand-in: no ad shown)"); }
}
