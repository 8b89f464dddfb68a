/// <summary>
/// Ad video zone kinds; None is 0.
/// </summary>
public enum ADCVideoZoneType {
	None = 0,
	Interstitial,	// 전면광고
	V4VC	// V4VC(보상광고)
}
