/*
 * Turns strings into Base64 ciphertext and back with a symmetric cipher, using the UTF-8 bytes of
 * a caller-supplied string as the key. The constructor builds one encryptor and one decryptor, and
 * every instance call reuses them. The static helpers build a fresh TripleDES instance for each
 * call. Text encrypted under a key decrypts only with the same key and algorithm.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace dbHelper
{
    class CryptoHelper
    {
        /// <summary>
        /// Chunk size for copying between streams; inputs of any length work because both loops
        /// repeat until a read returns zero.
        /// </summary>
        private const int BufferSize = 1024;
        private ICryptoTransform encryptor;
        private ICryptoTransform decryptor;

        public CryptoHelper(string algorithmName, string key)
        {
            // Returns null for an unrecognized algorithm name, which makes the next line throw.
            SymmetricAlgorithm crypto = SymmetricAlgorithm.Create(algorithmName);

            // The UTF-8 byte count must be a key size the algorithm accepts, for TripleDES 16 or
            // 24 bytes, or this assignment throws.
            crypto.Key = System.Text.Encoding.UTF8.GetBytes(key);
            // Eight bytes matches the 64-bit TripleDES block size.
            crypto.IV = new byte[8] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

            encryptor = crypto.CreateEncryptor();
            decryptor = crypto.CreateDecryptor();
        }

        public CryptoHelper(string key) : this("TripleDES", key)
        {
        }

        public string Encrypt(string clearText)
        {
            byte[] byClearText = Encoding.UTF8.GetBytes(clearText);
            System.IO.MemoryStream msClearText = new System.IO.MemoryStream(byClearText);

            MemoryStream msEncrypted = new MemoryStream();
            CryptoStream cs = new CryptoStream(msEncrypted, encryptor, CryptoStreamMode.Write);

            int bytesRead = 0;
            byte[] buffer = new byte[BufferSize];

            do
            {
                bytesRead = msClearText.Read(buffer, 0, BufferSize);
                // The final pass writes zero bytes, which adds nothing to the stream.
                cs.Write(buffer, 0, bytesRead);

            } while (bytesRead > 0);

            //End the encryption
            cs.FlushFinalBlock();

            buffer = msEncrypted.ToArray();

            // The padded final block was flushed above; with default PKCS7 padding a 5-byte text
            // becomes 8 bytes, then 12 Base64 characters.
            string encryptedText = Convert.ToBase64String(buffer);

            return encryptedText;
        }


        public string Decrypt(string encryptedText)
        {
            // Throws FormatException when the input is not valid Base64.
            byte[] byEncrypted = Convert.FromBase64String(encryptedText);

            System.IO.Stream sEncrypted = new System.IO.MemoryStream(byEncrypted);

            MemoryStream msOutput = new MemoryStream();
            CryptoStream cs = new CryptoStream(sEncrypted, decryptor, CryptoStreamMode.Read);

            int bytesRead = 0;
            byte[] buffer = new byte[BufferSize];

            // hier wird das Array von der Verschlüsselung befreit und in msOutput geschrieben
            do
            {
                bytesRead = cs.Read(buffer, 0, BufferSize);
                msOutput.Write(buffer, 0, bytesRead);
            } while (bytesRead > 0);

            // GetBuffer can return an array longer than the data written, so only Length bytes are
            // decoded below.
            buffer = msOutput.GetBuffer();
            string clearText = System.Text.Encoding.UTF8.GetString(buffer, 0, (int)msOutput.Length);

            return clearText;
        }

        public static string Encrypt(string clearText, string key)
        {
            // The one-argument constructor selects TripleDES.
            CryptoHelper ch = new CryptoHelper(key);
            return ch.Encrypt(clearText);
        }

        public static string Decrypt(string encryptedText, string key)
        {
            CryptoHelper ch = new CryptoHelper(key);
            return ch.Decrypt(encryptedText);
        }
    }
}
