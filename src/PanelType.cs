/// <summary>
/// Menu panels, in the order of PanelManager.panels (0 to 6).
/// </summary>
public enum PanelType {
	MainMenu,
	CharacterSelect,
	Options,
	Buy,
	StageSelect,
	GameMode,
	FreeCash
}
