using System;
using System.Security.Cryptography;

namespace LanteLor
{
    /// <summary>
    /// Passwords are kept as salted PBKDF2 hashes (RegPage) and checked against them (AuthPage),
    /// so the AuthUser table holds no password as typed.
    /// </summary>
    public static class PasswordHasher
    {
        private const string Scheme = "pbkdf2-sha256";
        private const int Iterations = 100000;

        public static string Hash(string password)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            byte[] hash = Rfc2898DeriveBytes.Pbkdf2(password, salt, Iterations, HashAlgorithmName.SHA256, 32);
            return Scheme + "$" + Iterations + "$" + Convert.ToBase64String(salt) + "$" + Convert.ToBase64String(hash);
        }

        /// <summary>
        /// True when the password fits the stored value. A value saved before passwords were
        /// hashed (the schema's staff account, older databases) is compared as it stands, and
        /// AuthPage hashes it at that login.
        /// </summary>
        public static bool Verify(string password, string stored)
        {
            string[] parts = (stored ?? "").Split('$');
            if (parts.Length != 4 || parts[0] != Scheme)
                return password == stored;
            byte[] salt = Convert.FromBase64String(parts[2]);
            byte[] hash = Convert.FromBase64String(parts[3]);
            byte[] typed = Rfc2898DeriveBytes.Pbkdf2(password, salt, int.Parse(parts[1]), HashAlgorithmName.SHA256, hash.Length);
            return CryptographicOperations.FixedTimeEquals(typed, hash);
        }
    }
}
