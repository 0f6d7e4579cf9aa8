using UnityEngine;

/// <summary>
/// The garage free-coins tab: its info label tells whether the internet can be reached.
/// </summary>
public class MenuFreeCoinsManager : MonoBehaviour
{
	private UILabel lblFreeCoinsInfo;
	
	void Awake()
	{
		lblFreeCoinsInfo = GameObject.Find("lblFreeCoinsInfo").GetComponent<UILabel>();
	}
	
	public void CheckForInternet()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			lblFreeCoinsInfo.text = LanguageHelper.GetNoInternetText();
		}
		else
		{
			lblFreeCoinsInfo.text = LanguageHelper.GetFreeCoinsText();
		}
	}
}
