/*
 * Opens and closes the store popup and fills the price labels on the garage shop tab. Opening
 * switches the popup on, marks it active and scales it in after the given delay. Closing marks it
 * inactive, restarts the garbage-collector timer and scales it out, then lets PopupIAPManager
 * retry a purchase that was waiting for coins.
 */
using UnityEngine;

/// <summary>
/// The store popup ("panelIAP") and the prices on the garage shop tab.
/// </summary>
public class MenuStoreManager : MonoBehaviour
{
	private MenuPopupTweener panelIAP;
	private PopupIAPManager popupIAPManager;
	
	private UILabel lblShopStarterKitPrice;
	private UILabel lblShopPlane1Price;
	private UILabel lblShopPlane2Price;
	private UILabel lblShopPlane3Price;
	
	void Awake()
	{
		popupIAPManager = GetComponent<PopupIAPManager>();
		
		panelIAP = GameObject.Find("panelIAP").GetComponent<MenuPopupTweener>();
		
		lblShopStarterKitPrice = GameObject.Find("lblShopStarterKitPrice").GetComponent<UILabel>();
		lblShopPlane1Price = GameObject.Find("lblShopPlane1Price").GetComponent<UILabel>();
		lblShopPlane2Price = GameObject.Find("lblShopPlane2Price").GetComponent<UILabel>();
		lblShopPlane3Price = GameObject.Find("lblShopPlane3Price").GetComponent<UILabel>();
	}
	
	public void ActivateStoreMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelStoreActive = true;
		
		panelIAP.gameObject.SetActive(true);
		panelIAP.MoveIn(false);
	}
	
	public void DeactivateStoreMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelStoreActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelIAP.MoveOut(false);
		
		// A purchase that sent the player here for coins is retried now, if they bought enough.
		popupIAPManager.OnStoreClosed();
	}
	
	public void ResetLabels()
	{
		// Each price comes from the purchase manager's cached strings, and an item it reports
		// unavailable shows "N/A" instead. The labels only change when ResetLabels runs.
		lblShopStarterKitPrice.text = TPIAPManager.starterkitIsAvailable ? TPIAPManager.starterkitPrice : "N/A";
		lblShopPlane1Price.text = TPIAPManager.plane1IsAvailable ? TPIAPManager.plane1Price : "N/A";
		lblShopPlane2Price.text = TPIAPManager.plane2IsAvailable ? TPIAPManager.plane2Price : "N/A";
		lblShopPlane3Price.text = TPIAPManager.plane3IsAvailable ? TPIAPManager.plane3Price : "N/A";
	}
}
