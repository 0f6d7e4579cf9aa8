using UnityEngine;
using System.Text;

/// <summary>
/// The two ciphers SaveHelper stores each key and value with. Both shift the printable ASCII
/// characters (32 to 126) by a repeating key and leave every other character as it is, so any
/// text decrypts without error; the control cipher uses another key and reverses the text, so the
/// two copies never look alike.
/// </summary>
public class StringEncryptor
{
	private static readonly int[] key = { 17, 42, 5, 88, 63, 29, 71, 12 };
	private static readonly int[] controlKey = { 53, 8, 91, 34, 67, 21, 79, 46, 3 };

	public static string EncryptStr(string text)
	{
		return Shift(text, key, 1);
	}

	public static string DecryptStr(string text)
	{
		return Shift(text, key, -1);
	}

	public static string EncryptStrControl(string text)
	{
		return Reverse(Shift(text, controlKey, 1));
	}

	public static string DecryptStrControl(string text)
	{
		return Shift(Reverse(text), controlKey, -1);
	}

	private static string Shift(string text, int[] shiftKey, int direction)
	{
		StringBuilder result = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c >= 32 && c <= 126)
			{
				int shifted = (c - 32 + direction * shiftKey[i % shiftKey.Length]) % 95;
				c = (char)(32 + (shifted + 95) % 95);
			}
			result.Append(c);
		}
		return result.ToString();
	}

	private static string Reverse(string text)
	{
		char[] chars = text.ToCharArray();
		System.Array.Reverse(chars);
		return new string(chars);
	}
}
