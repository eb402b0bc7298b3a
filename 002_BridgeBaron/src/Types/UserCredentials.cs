/*
 * Keeps a remembered login, a last-saved time and a tournament subscription expiry in the shared
 * settings model, each encrypted with one RSA key rebuilt from constant byte strings. Each writer
 * encrypts UTF-8 text with PKCS#1 v1.5 padding and stores the ciphertext as decimal byte values
 * joined by underscores. Each reader splits that text, parses the bytes and decrypts with the same
 * key. SaveCredentials pairs with DecryptPass, SaveTime with check, and
 * SaveTSubscriptionExpirationTime with ValidTournamentSubscription, so a reader needs its writer
 * to have run first. GetHashString stands apart and returns an uppercase hex SHA-1 digest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;

namespace BridgeBaron.Types
{
    public static class UserCredentials
    {
        /// <summary>
        /// Each constant holds one RSA key component as underscore-separated decimal byte values,
        /// the format GetByteArrayFromString reads, and every method rebuilds the key from all
        /// eight.
        /// </summary>
        private const string _rsaD = "RSA_D_PLACEHOLDER";
        private const string _rsaDP = "RSA_DP_PLACEHOLDER";
        private const string _rsaDQ = "RSA_DQ_PLACEHOLDER";
        private const string _rsaExp = "RSA_EXPONENT_PLACEHOLDER";
        private const string _rsaInvQ = "RSA_INVERSEQ_PLACEHOLDER";
        private const string _rsaMod = "RSA_MODULUS_PLACEHOLDER";
        private const string _rsaP = "RSA_P_PLACEHOLDER";
        private const string _rsaQ = "RSA_Q_PLACEHOLDER";

        /// <summary>
        /// Turns "7_200_15" into {7, 200, 15}; a part that is empty, non-numeric or above 255 makes
        /// byte.Parse throw.
        /// </summary>
        private static byte[] GetByteArrayFromString(string str)
        {
            var ss = str.Split('_');
            return ss.Select(byte.Parse).ToArray();
        }

        public static void SaveCredentials(string u, string p)
        {
            var main = new RSACryptoServiceProvider();
            // Both private and public components are imported, so the same provider can encrypt
            // here and decrypt in the reader methods.
            var pub = new RSAParameters {D = GetByteArrayFromString(_rsaD), DP = GetByteArrayFromString(_rsaDP), DQ = GetByteArrayFromString(_rsaDQ), Exponent = GetByteArrayFromString(_rsaExp), InverseQ=GetByteArrayFromString(_rsaInvQ),Modulus=GetByteArrayFromString(_rsaMod),P=GetByteArrayFromString(_rsaP),Q=GetByteArrayFromString(_rsaQ)};
            main.ImportParameters(pub);
            // Passing false selects PKCS#1 v1.5 padding, which limits the password bytes to the
            // modulus length minus 11.
            byte[] encrypted = main.Encrypt(Encoding.UTF8.GetBytes(p), false);
            // The settings are written only after Encrypt succeeds, so a failed encryption leaves
            // the previous remembered user in place.
            Models.SettingsSingletonModel.Instance.RememberMe = true;
            Models.SettingsSingletonModel.Instance.SavedUser = u;
            var sb = new StringBuilder();
            // Writes each ciphertext byte in decimal followed by a separator, e.g. {7, 200}
            // becomes "7_200_", and the step below drops the trailing underscore to give "7_200".
            foreach (var t in encrypted)
            {
                sb.Append(t);
                sb.Append("_");
            }
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            Models.SettingsSingletonModel.Instance.SavedPassword = sb.ToString();
        }        
        
        public static string DecryptPass()
        {
            // Nothing here catches errors, so a null, malformed or undecryptable SavedPassword
            // reaches the caller as an exception.
            string enc = Models.SettingsSingletonModel.Instance.SavedPassword;
            var encSplitted = enc.Split('_');
            var encInt = encSplitted.Select(byte.Parse).ToList();

            var main = new RSACryptoServiceProvider();
            var pub = new RSAParameters { D = GetByteArrayFromString(_rsaD), DP = GetByteArrayFromString(_rsaDP), DQ = GetByteArrayFromString(_rsaDQ), Exponent = GetByteArrayFromString(_rsaExp), InverseQ = GetByteArrayFromString(_rsaInvQ), Modulus = GetByteArrayFromString(_rsaMod), P = GetByteArrayFromString(_rsaP), Q = GetByteArrayFromString(_rsaQ) };
            main.ImportParameters(pub);
            byte[] dec = main.Decrypt(encInt.ToArray(), false);
            var decStr=Encoding.UTF8.GetString(dec);
            return decStr;
        }

        public static void SaveTime()
        {
            var main = new RSACryptoServiceProvider();
            var pub = new RSAParameters { D = GetByteArrayFromString(_rsaD), DP = GetByteArrayFromString(_rsaDP), DQ = GetByteArrayFromString(_rsaDQ), Exponent = GetByteArrayFromString(_rsaExp), InverseQ = GetByteArrayFromString(_rsaInvQ), Modulus = GetByteArrayFromString(_rsaMod), P = GetByteArrayFromString(_rsaP), Q = GetByteArrayFromString(_rsaQ) };
            main.ImportParameters(pub);
            // ToBinary packs the DateTime kind and ticks into one long, and its decimal text is
            // what gets encrypted, which check reverses with Convert.ToInt64 and FromBinary.
            byte[] encrypted = main.Encrypt(Encoding.UTF8.GetBytes(DateTime.Now.ToBinary().ToString()), false);            
            var sb = new StringBuilder();
            foreach (var t in encrypted)
            {
                sb.Append(t);
                sb.Append("_");
            }
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            Models.SettingsSingletonModel.Instance.LastDate = sb.ToString();
        }

        /// <summary>
        /// Returns true when more than two whole days have passed since SaveTime ran, or when
        /// LastDate cannot be read. TimeSpan.Days counts only whole days, so 2 days 23 hours gives
        /// false.
        /// </summary>
        public static bool check()
        {
            try
            {
                string enc = Models.SettingsSingletonModel.Instance.LastDate;
                var encSplitted = enc.Split('_');
                var encInt = encSplitted.Select(byte.Parse).ToList();

                var main = new RSACryptoServiceProvider();
                var pub = new RSAParameters { D = GetByteArrayFromString(_rsaD), DP = GetByteArrayFromString(_rsaDP), DQ = GetByteArrayFromString(_rsaDQ), Exponent = GetByteArrayFromString(_rsaExp), InverseQ = GetByteArrayFromString(_rsaInvQ), Modulus = GetByteArrayFromString(_rsaMod), P = GetByteArrayFromString(_rsaP), Q = GetByteArrayFromString(_rsaQ) };
                main.ImportParameters(pub);
                byte[] dec = main.Decrypt(encInt.ToArray(), false);
                var decStr = Encoding.UTF8.GetString(dec);
                var date = DateTime.FromBinary(Convert.ToInt64(decStr));
                var ts = DateTime.Now.Subtract(date);
                var res = ts.Days > 2;
                return res;
            }
            catch (Exception)
            {
                // A missing or corrupt LastDate is cleared and the method falls through to return
                // true.
                Models.SettingsSingletonModel.Instance.LastDate = null;
            }
            return true;
        }


        public static void SaveTSubscriptionExpirationTime(string date)
        {
            var main = new RSACryptoServiceProvider();
            var pub = new RSAParameters { D = GetByteArrayFromString(_rsaD), DP = GetByteArrayFromString(_rsaDP), DQ = GetByteArrayFromString(_rsaDQ), Exponent = GetByteArrayFromString(_rsaExp), InverseQ = GetByteArrayFromString(_rsaInvQ), Modulus = GetByteArrayFromString(_rsaMod), P = GetByteArrayFromString(_rsaP), Q = GetByteArrayFromString(_rsaQ) };
            main.ImportParameters(pub);
            // This default sits two days in the past, so an unparsable date stores an expiry that
            // has already passed and ValidTournamentSubscription returns false for it.
            var ts = DateTime.Now.Subtract(TimeSpan.FromDays(2));
            try
            {
                DateTime parsed;
                // TryParse reports failure through its return value and uses the current culture's
                // date formats.
                if (DateTime.TryParse(date, out parsed))
                    ts = parsed;
            }
            catch (Exception) { }
            byte[] encrypted = main.Encrypt(Encoding.UTF8.GetBytes(ts.ToBinary().ToString()), false);
            var sb = new StringBuilder();
            foreach (var t in encrypted)
            {
                sb.Append(t);
                sb.Append("_");
            }
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            Models.SettingsSingletonModel.Instance.TExpirationDate = sb.ToString();
        }

        public static bool ValidTournamentSubscription()
        {
            try
            {
                string enc = Models.SettingsSingletonModel.Instance.TExpirationDate;
                var encSplitted = enc.Split('_');
                var encInt = encSplitted.Select(byte.Parse).ToList();

                var main = new RSACryptoServiceProvider();
                var pub = new RSAParameters { D = GetByteArrayFromString(_rsaD), DP = GetByteArrayFromString(_rsaDP), DQ = GetByteArrayFromString(_rsaDQ), Exponent = GetByteArrayFromString(_rsaExp), InverseQ = GetByteArrayFromString(_rsaInvQ), Modulus = GetByteArrayFromString(_rsaMod), P = GetByteArrayFromString(_rsaP), Q = GetByteArrayFromString(_rsaQ) };
                main.ImportParameters(pub);
                byte[] dec = main.Decrypt(encInt.ToArray(), false);
                var decStr = Encoding.UTF8.GetString(dec);
                var date = DateTime.FromBinary(Convert.ToInt64(decStr));
                // The subscription counts as valid while the stored expiry is at or after the
                // current local time.
                var res = date.CompareTo(DateTime.Now)>=0;                
                return res;
            }
            catch (Exception e)
            {
                // Any failure to read or decrypt TExpirationDate is logged and reported as no
                // valid subscription.
                Console.Out.WriteLine(e.Message);
            }
            return false;
        }

        private static byte[] GetHash(string inputString)
        {
            HashAlgorithm algorithm = SHA1.Create();
            return algorithm.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }

        /// <summary>
        /// X2 writes each byte as two uppercase hex digits, so the 20-byte SHA-1 digest becomes a
        /// 40-character string.
        /// </summary>
        public static string GetHashString(string inputString)
        {
            var sb = new StringBuilder();
            foreach (byte b in GetHash(inputString))
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }


    }
}
