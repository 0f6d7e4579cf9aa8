/*
 * Stores values in PlayerPrefs as strings. Each entry is written twice: EncryptStr(key) holds
 * EncryptStr(value), and EncryptStrControl(key) holds EncryptStrControl(value). HasKey accepts an
 * entry only when both copies exist and decrypt to the same text. A missing, mismatched or
 * unparsable entry makes every Load method return the caller's default instead of throwing.
 */
using UnityEngine;
using System.Text;
using System.Globalization;

public class SaveHelper
{
	public static void DeleteAllKeys()
	{
		// Clears every PlayerPrefs entry, including any not written through this class.
		PlayerPrefs.DeleteAll();
	}
	
	public static void WriteToDisc()
	{
		// Forces PlayerPrefs to write its pending changes to storage.
		PlayerPrefs.Save();
	}
	
	public static bool HasKey(string key)
	{
		string encryptedKey = StringEncryptor.EncryptStr(key);
		string encryptedKeyControl = StringEncryptor.EncryptStrControl(key);
		
		bool hasKey = PlayerPrefs.HasKey(encryptedKey);
		bool hasKeyControl = PlayerPrefs.HasKey(encryptedKeyControl);

		// The non-short-circuit & evaluates both lookups, but only the case where both exist goes
		// on to compare them.
		if(hasKey & hasKeyControl)
		{
			string decryptedKeyFromKey = StringEncryptor.DecryptStr(PlayerPrefs.GetString(encryptedKey));
			string decryptedKeyFromKeyControl = StringEncryptor.DecryptStrControl(PlayerPrefs.GetString(encryptedKeyControl));

			// Comparing the decrypted primary copy with the decrypted control copy rejects entries
			// where only one of the two was changed.
			if(decryptedKeyFromKey == decryptedKeyFromKeyControl)
				return true;
			else
				return false;
		}
		else
		{
			return false;
		}
	}
	
	public static void SaveString(string key, string value)
	{
		string encryptedKey = StringEncryptor.EncryptStr(key);
		string encryptedValue = StringEncryptor.EncryptStr(value);
		
		string encryptedKeyControl = StringEncryptor.EncryptStrControl(key);
		string encryptedValueControl = StringEncryptor.EncryptStrControl(value);
		
		PlayerPrefs.SetString(encryptedKey, encryptedValue);
		PlayerPrefs.SetString(encryptedKeyControl, encryptedValueControl);
	}
	
	public static void SaveInt(string key, int value)
	{
		string encryptedKey = StringEncryptor.EncryptStr(key);
		// Formatted with the current culture; LoadInt parses with int.TryParse, which also uses
		// the current culture.
		string encryptedValue = StringEncryptor.EncryptStr(value.ToString());
		
		string encryptedKeyControl = StringEncryptor.EncryptStrControl(key);
		string encryptedValueControl = StringEncryptor.EncryptStrControl(value.ToString());
		
		PlayerPrefs.SetString(encryptedKey, encryptedValue);
		PlayerPrefs.SetString(encryptedKeyControl, encryptedValueControl);
	}
	
	public static void SaveFloat(string key, float value)
	{
		string encryptedKey = StringEncryptor.EncryptStr(key);
		// The invariant culture keeps the decimal point fixed, matching the parse in LoadFloat.
		string encryptedValue = StringEncryptor.EncryptStr(value.ToString(CultureInfo.InvariantCulture));
		
		string encryptedKeyControl = StringEncryptor.EncryptStrControl(key);
		string encryptedValueControl = StringEncryptor.EncryptStrControl(value.ToString(CultureInfo.InvariantCulture));
		
		PlayerPrefs.SetString(encryptedKey, encryptedValue);
		PlayerPrefs.SetString(encryptedKeyControl, encryptedValueControl);
	}
	
	public static void SaveBool(string key, bool value)
	{
		string encryptedKey = StringEncryptor.EncryptStr(key);
		// bool.ToString gives "True" or "False", which bool.TryParse in LoadBool accepts.
		string encryptedValue = StringEncryptor.EncryptStr(value.ToString());
		
		string encryptedKeyControl = StringEncryptor.EncryptStrControl(key);
		string encryptedValueControl = StringEncryptor.EncryptStrControl(value.ToString());
		
		PlayerPrefs.SetString(encryptedKey, encryptedValue);
		PlayerPrefs.SetString(encryptedKeyControl, encryptedValueControl);
	}
	
	public static string LoadString(string key, string defaultValue)
	{
		if (HasKey(key) == false)
			return defaultValue;
		else
			return StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key)));
	}
	
	public static int LoadInt(string key, int defaultValue)
	{
		if(HasKey(key) == false)
			return defaultValue;

		int value;
		if(int.TryParse(StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key))), out value))
			return value;
		else
			return defaultValue;
	}
	
	public static float LoadFloat(string key, float defaultValue)
	{
		if(HasKey(key) == false)
			return defaultValue;

		float value;
		// Accepts thousands separators as well as exponent notation, all under the invariant
		// culture.
		if(float.TryParse(StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key))), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
			return value;
		else
			return defaultValue;
	}
	
	public static bool LoadBool(string key, bool defaultValue)
	{
		if(HasKey(key) == false)
			return defaultValue;

		bool value;
		if(bool.TryParse(StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key))), out value))
			return value;
		else
			return defaultValue;
	}
}
