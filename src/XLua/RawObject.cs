namespace XLua
{
    //interface to operate object hold by Lua Stack, user sholdn't use it
    public interface RawObject
    {
        /// <summary>
        /// The target comes back as object, so callers cast it to the type they expect.
        /// </summary>
        object Target { get; }
    }
}
