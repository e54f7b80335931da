/// <summary>
/// Holds a UI root path constant and a writable static UI camera depth, default 1.
/// </summary>
public class GameConfigPath
{
    public const string UIROOT = "UI/UIRoot";

    public static int UICAMERADEPTH = 1;
}
