using System;
using System.Security.Cryptography;
using System.Text;

namespace fenmero
{
    public static class Password
    {
        /// <summary>
        /// Cifra irreversível do texto (SHA-256 em hexadecimal maiúsculo): o que é guardado cifrado é
        /// comparado cifrado.
        /// </summary>
        public static String Criptografar(String texto)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(texto))).Replace("-", "");
        }
    }
}
