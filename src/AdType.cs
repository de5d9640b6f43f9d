/// <summary>
/// Ad placement kinds, numbered upward from one for Video.
/// </summary>
public enum adType
{
	Video = 1,
	Window,
	Interstitial,
	Banner,
	ChangeChess
}
