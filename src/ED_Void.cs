/// <summary>
/// A callback with no arguments and no result: popups, fades and the ad listener's events.
/// </summary>
public delegate void ED_Void();
