using UnityEngine;

/// <summary>
/// Starts the game on "Main Manager", which also carries AirplaneManager, MissionManager and the
/// pools, and is kept across scenes. "Audio Manager" must exist before it wakes.
/// </summary>
public class MainManager : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		SaveManager.LoadLanguage();
		SaveManager.LoadSettings();
		SaveManager.LoadPlayerStats();
		SaveManager.LoadPlayerActions();
		SaveManager.LoadPlaneStats();
		SaveManager.LoadSelectedPlaneIndex();
		SaveManager.LoadActiveMissions();
		SaveManager.LoadLastHintIndex();
		SaveManager.LoadTutorialManager();

		foreach (IPoolManager poolManager in GetComponents<IPoolManager>())
		{
			poolManager.InitializePool();
		}

		PopupAddManager.Init();
	}
}
