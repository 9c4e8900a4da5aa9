/// <summary>
/// Read by name from the menus data (XMLParser uses Enum.Parse), so the names must match the type
/// attribute there.
/// </summary>
public enum MenuOptionType
{
	Back,
	FunctionLauncher,
	SceneLauncher,
	PanelLauncher,
	Submenu,
	MessageSender,
	Ref,
	Image,
	Value,
	Multivalue,
	Controller,
	Language,
	Slider
}
