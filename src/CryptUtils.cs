using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashing helpers.
/// </summary>
public static class CryptUtils
{
    /// <summary>
    /// The MD5 of the string's UTF-8 bytes, as 32 lower-case hex digits.
    /// </summary>
    public static string Md5(string text)
    {
        using (var md5 = MD5.Create())
        {
            var sb = new StringBuilder();
            foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
