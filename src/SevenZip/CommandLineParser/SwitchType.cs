namespace SevenZip.CommandLineParser
{
    /// <summary>
    /// The type of a created switch
    /// </summary>
    public enum SwitchType
    {
        /// <summary>
        /// Just check if switch is present.
        /// </summary>
        Simple,
        /// <summary>
        /// Minus is allowed after switch for disable this switch
        /// </summary>
        PostMinus,
        /// <summary>
        /// String, Can be used for string concatenation.
        /// </summary>
        LimitedPostString,
        /// <summary>
        /// String, but only 1 symbol is allowed
        /// </summary>
        UnLimitedPostString,
        /// <summary>
        /// Char. "-VALUE", "=VALUE", ":VALUE" are allowed.
        /// </summary>
        PostChar
    }
}
