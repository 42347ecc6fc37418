/// <summary>
/// Look of a tutorial dialog.
/// </summary>
public enum GuideDialogStyle
{
	BASIC,
	FRAMED
}
