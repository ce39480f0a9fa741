using System;
using System.Text;

namespace QUARENEX.Managers
{
    public static class CommonUIFunction
    {
        /// <summary>Base64 of the UTF-8 bytes (the Facebook id in the support mail).</summary>
        public static string EncodeString(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }
    }
}
