public partial class ScrollItemTemplate {
    /// <summary>
    /// Joins the ToString of each key with colons and looks up the result, so Tem("A", 3) looks for
    /// "A:3". At least one key is needed, since keys[0] is read first.
    /// </summary>
    public static ScrollItemTemplate Tem(params object[] keys) {
        Dic();
        System.Text.StringBuilder b = new System.Text.StringBuilder(keys[0].ToString());
        if (keys.Length>1) {
            for (int i = 1; i < keys.Length; i++) {
                b.Append(":").Append(keys[i].ToString());
			}
        }
		ScrollItemTemplate d;
		return msData.TryGetValue(b.ToString(), out d) ? d : null;
    }
    /// <summary>
    /// The table has no rows; the first call marks it filled.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, ScrollItemTemplate> Dic() {
        // Only sets the flag and returns the shared dictionary without adding any entry to it.
        msIsInit = true;
        return msData;
    }
	protected static System.Collections.Generic.Dictionary<string, ScrollItemTemplate> msData = new System.Collections.Generic.Dictionary<string, ScrollItemTemplate>();
	protected static bool msIsInit = false;
}
