using UnityEngine;

/// <summary>
/// Sends a player who is short of coins to the store and, once the store closes with enough
/// coins, calls the purchase that sent them there again.
/// </summary>
public class PopupIAPManager : MonoBehaviour
{
	private MenuManager menuManager;
	private MenuStoreManager menuStoreManager;
	private EventDisplayer eventDisplayer;
	
	private GameObject pendingTarget;
	private string pendingMethodName;
	private int pendingCost;
	
	void Awake()
	{
		menuManager = GetComponent<MenuManager>();
		menuStoreManager = GetComponent<MenuStoreManager>();
		eventDisplayer = GetComponent<EventDisplayer>();
	}
	
	public void HandleCoinPopup(int cost, GameObject target, string className, string methodName)
	{
		eventDisplayer.DisplayEvent(LanguageHelper.GetNotEnoughCoinsText(cost - Globals.playerStats.totalCoins), EventDisplayType.InfoEvent);
		
		pendingTarget = target;
		pendingMethodName = methodName;
		pendingCost = cost;
		
		menuManager.ActivateTransparentBackground();
		menuStoreManager.ActivateStoreMenu(0.0f);
	}
	
	/// <summary>
	/// Called by MenuStoreManager.DeactivateStoreMenu. Buttons are still Ready in this frame, so
	/// the retried handler passes its own Ready check.
	/// </summary>
	public void OnStoreClosed()
	{
		if (pendingTarget != null && Globals.playerStats.totalCoins >= pendingCost)
		{
			pendingTarget.SendMessage(pendingMethodName);
		}
		pendingTarget = null;
	}
}
