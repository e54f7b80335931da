namespace CyveNex
{
    /// <summary>
    /// Maps a server address before connecting. Addresses are used as they are given.
    /// </summary>
    public static class NETIpToDomain
    {
        public static string ConvertAddress(string address)
        {
            return address;
        }
    }
}
