/// <summary>
/// Names of the UI events sent through the lobby and game dispatchers. Each name is its own string.
/// </summary>
public static class EventName
{
    /// <summary>
    /// Each value equals its constant's name, and a dispatcher matching by string sees only the
    /// literal. Renaming a constant without its literal keeps the old event, and two constants with
    /// equal literals would be one event.
    /// </summary>
    public const string APP_CONFIG_RECEIVED = "APP_CONFIG_RECEIVED";
    public const string SHOW_HOME = "SHOW_HOME";
    public const string SHOW_NOTICE_PANEL = "SHOW_NOTICE_PANEL";
    public const string SHOW_USER_INFO_PANEL = "SHOW_USER_INFO_PANEL";
    public const string SHOW_SETTING_PANEL = "SHOW_SETTING_PANEL";
    public const string SHOW_HEROPANEL = "SHOW_HEROPANEL";
    public const string SHOW_SPELLS_PANEL = "SHOW_SPELLS_PANEL";
    public const string SHOW_CHECKIN_PANEL = "SHOW_CHECKIN_PANEL";
    public const string SHOW_FULLSCREEN_HIDE = "SHOW_FULLSCREEN_HIDE";
    public const string REFRESH_HEROCHECKIN_PROGRESS = "REFRESH_HEROCHECKIN_PROGRESS";
    public const string SHOW_NICKNAME_PANEL = "SHOW_NICKNAME_PANEL";
    public const string SHOW_AVATAR_PANEL = "SHOW_AVATAR_PANEL";
    public const string SPELL_SELECTED = "SPELL_SELECTED";
    public const string ADD_SHOW_LAYER_QUEST = "ADD_SHOW_LAYER_QUEST";
    public const string SHOW_HERODATA = "SHOW_HERODATA";
    /// <summary>
    /// This is a separate name from SHOW_HERODATA, so a listener must register for both to react to
    /// showing and to hiding.
    /// </summary>
    public const string HIDE_HERODATA = "HIDE_HERODATA";
    public const string SHOW_GAMEBTNS = "SHOW_GAMEBTNS";
    public const string HIDE_GAMEBTNS = "HIDE_GAMEBTNS";
    public const string SHOW_SKILLINFO = "SHOW_SKILLINFO";
    public const string SHOW_ROUNDDATA = "SHOW_ROUNDDATA";
}
