/// <summary>
/// The menu screen currently shown, kept in MenuGlobals.menuState.
/// </summary>
public enum MenuState
{
	MainMenu,
	GarageMenu,
	DifficultyMenu
}
