using System;
using System.Security.Cryptography;
using System.Text;

namespace Awesomium.Core
{
    /// <summary>
    /// Name-based UUIDs (RFC 4122, version 5: SHA-1 of the namespace and the name). The same
    /// namespace and name always give the same UUID.
    /// </summary>
    internal static class UUIDUtilities
    {
        /// <summary>
        /// Creates the version 5 UUID of <paramref name="name"/> (UTF-8) in the given namespace.
        /// </summary>
        public static Guid Create(Guid namespaceId, string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            byte[] namespaceBytes = namespaceId.ToByteArray();
            // The RFC hashes the namespace in network byte order; Guid stores the first three
            // fields little-endian.
            SwapByteOrder(namespaceBytes);

            byte[] hash;
            using (SHA1 sha1 = SHA1.Create())
            {
                sha1.TransformBlock(namespaceBytes, 0, namespaceBytes.Length, null, 0);
                sha1.TransformFinalBlock(nameBytes, 0, nameBytes.Length);
                hash = sha1.Hash;
            }

            byte[] uuid = new byte[16];
            Array.Copy(hash, 0, uuid, 0, 16);
            // Version 5 in the high nibble of time_hi_and_version, RFC 4122 variant bits.
            uuid[6] = (byte)((uuid[6] & 0x0F) | 0x50);
            uuid[8] = (byte)((uuid[8] & 0x3F) | 0x80);

            SwapByteOrder(uuid);
            return new Guid(uuid);
        }

        /// <summary>
        /// Converts between network order and Guid's byte layout (both directions are the same
        /// swap of the first three fields).
        /// </summary>
        private static void SwapByteOrder(byte[] guid)
        {
            Swap(guid, 0, 3);
            Swap(guid, 1, 2);
            Swap(guid, 4, 5);
            Swap(guid, 6, 7);
        }

        private static void Swap(byte[] bytes, int left, int right)
        {
            byte temp = bytes[left];
            bytes[left] = bytes[right];
            bytes[right] = temp;
        }
    }
}
