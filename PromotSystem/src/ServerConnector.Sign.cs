using System.Security.Cryptography;
using System.Text;

namespace PromotSystem
{
    public partial class ServerConnector
    {
        /// <summary>
        /// SHA1 of the UTF-8 text, as lowercase hex: the request signature.
        /// </summary>
        private static string GetSHA1(string text)
        {
            byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                result.Append(hash[i].ToString("x2"));
            }
            return result.ToString();
        }
    }
}
