namespace PlistCS
{
	/// <summary>
	/// Possible plist formats.
	/// </summary>
	public enum plistType { Auto, Binary, Xml }

}
