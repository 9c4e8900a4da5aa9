/// <summary>
/// The name is the suffix of the dialog portrait sprite, as in dialoghead_3_ok or dialoghead_3_ko.
/// </summary>
public enum CharacterState
{
	ok,
	ko
}
