// Stand-in for NGUI's widgets and Localization (third-party UI kit, not served by any registry):
// only the members the game's code reads and writes, as plain public fields so that
// Instantiate copies them. Nothing is drawn; the values are kept for the host and tests.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
	public int width;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIPopupList : MonoBehaviour
{
	public string value;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

// Holds the language the UI is shown in; one shared instance, made on first use.
public class Localization
{
	static Localization current;

	public string currentLanguage = "English";

	public static Localization instance
	{
		get
		{
			if (current == null) current = new Localization();
			return current;
		}
	}
}
