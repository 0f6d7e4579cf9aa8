/*
 * Every user-facing string is kept here as an English and Turkish pair, and each getter passes
 * both to Text, which picks one by the current language name. Any numbers are formatted into both
 * variants before the choice is made, so both strings are always built and one is thrown away.
 */
using UnityEngine;

/// <summary>
/// Every text the game shows, in the language Localization.instance.currentLanguage names:
/// "Turkish", otherwise English.
/// </summary>
public class LanguageHelper
{
	/// <summary>
	/// The language is read on every call, so a language change affects text fetched afterwards,
	/// not labels already set. The comparison is exact and case-sensitive, so any other name,
	/// including a differently cased "turkish", gives English.
	/// </summary>
	private static string Text(string english, string turkish)
	{
		return Localization.instance.currentLanguage == "Turkish" ? turkish : english;
	}

	// Message box
	public static string GetMessageBoxOKText() { return Text("OK", "TAMAM"); }
	public static string GetMessageBoxCancelText() { return Text("CANCEL", "İPTAL"); }
	public static string GetMessageBoxBuyText() { return Text("BUY", "SATIN AL"); }
	public static string GetPleaseWaitText() { return Text("Please wait...", "Lütfen bekleyin..."); }
	public static string GetQuitText() { return Text("QUIT", "ÇIK"); }
	public static string GetQuitMessageText() { return Text("Do you really want to quit?", "Oyundan çıkmak istiyor musunuz?"); }
	public static string GetUpgradePurchaseSuccessText() { return Text("Purchase successful. Thank you!", "Satın alma başarılı. Teşekkürler!"); }
	public static string GetUpgradeRestoreSuccessText() { return Text("Your purchase has been restored.", "Satın alımınız geri yüklendi."); }
	/// <summary>
	/// Digit grouping follows the thread's current culture, not the chosen game language: 12345
	/// becomes "12,345" under an English culture. The final 0 placeholder makes zero print as "0"
	/// rather than an empty string.
	/// </summary>
	public static string GetNotEnoughCoinsText(int missingCoins) { return Text(string.Format("You need {0:#,###0} more coins.", missingCoins), string.Format("{0:#,###0} altın daha gerekiyor.", missingCoins)); }

	// Main menu and garage
	public static string GetStarterKitText() { return Text("STARTER KIT", "BAŞLANGIÇ PAKETİ"); }
	public static string GetBonus25Text() { return Text("+25% BONUS", "+%25 BONUS"); }
	public static string GetSwipeToSelectText() { return Text("SWIPE TO SELECT", "SEÇMEK İÇİN KAYDIR"); }
	public static string GetExclusiveBigText() { return Text("EXCLUSIVE", "ÖZEL"); }
	public static string GetFreeCoinsText() { return Text("Earn free coins!", "Bedava altın kazan!"); }
	public static string GetNoInternetText() { return Text("No internet connection.", "İnternet bağlantısı yok."); }
	public static string GetMissionText(Mission mission)
	{
		// Any type other than Repair falls through to the spend-coins wording, so a new
		// MissionType would be shown as a coin goal.
		if (mission.type == MissionType.Repair)
			return Text(string.Format("Repair your plane {0} times", mission.targetCount), string.Format("Uçağını {0} kez tamir et", mission.targetCount));

		// The target is grouped like the coin message: a target of 50000 reads "Spend 50,000
		// coins" under an English culture.
		return Text(string.Format("Spend {0:#,###0} coins", mission.targetCount), string.Format("{0:#,###0} altın harca", mission.targetCount));
	}

	// Social
	public static string GetYouText() { return Text("You", "Sen"); }
	public static string GetFBLoginInfoText() { return Text("Logged in.", "Giriş yapıldı."); }
	public static string GetFBLogoutInfoText() { return Text("Logged out.", "Çıkış yapıldı."); }
	public static string GetFBLoginFailedInfoText() { return Text("Login failed.", "Giriş yapılamadı."); }
	public static string GetFBInviteFriendsTitleText() { return Text("Fly with me!", "Benimle uç!"); }
	public static string GetFBInviteFriendsMessageText() { return Text("Come and beat my score.", "Gel de skorumu geç."); }

	// Flight
	public static string GetTurnLeftTutorialText() { return Text("Move to the left side to turn left.", "Sola dönmek için sol tarafa geç."); }
	public static string GetTurnRightTutorialText() { return Text("Move to the right side to turn right.", "Sağa dönmek için sağ tarafa geç."); }
	public static string GetLowFuelTutorialText() { return Text("Fuel is running low. Collect fuel cans!", "Yakıt azalıyor. Yakıt bidonlarını topla!"); }
	public static string GetLowHitPointTutorialText() { return Text("Your plane is badly damaged!", "Uçağın ağır hasar aldı!"); }
	public static string GetLowArmorTutorialText() { return Text("Your armor is wearing out. Repair it in the garage.", "Zırhın aşınıyor. Garajda tamir et."); }
	/// <summary>
	/// {0:0} rounds to a whole number, so a distance of 12.6 prints as "13 km flown!".
	/// </summary>
	public static string GetDistanceText(float distance) { return Text(string.Format("{0:0} km flown!", distance), string.Format("{0:0} km uçtun!", distance)); }
}
