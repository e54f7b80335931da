/*
 * Display strings for a spell: icon, title, desc and extr.
 */
namespace SpellConfig
{
	public struct SpellDetail
	{
		public string icon;
		public string title;
		public string desc;
		public string extr;
	}
}
