/*
 * Kinds of class member that can be bound lazily: methods, field and property accessors, and
 * events.
 */
namespace XLua
{
	public enum LazyMemberTypes
	{
		Method,
		FieldGet,
		FieldSet,
		PropertyGet,
		PropertySet,
		Event
	}
}
