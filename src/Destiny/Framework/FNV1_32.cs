/*
 * 32-bit FNV hashes plugged into HashAlgorithm, so they are driven through ComputeHash or
 * TransformBlock/TransformFinalBlock. Each instance keeps a running hash seeded with the offset
 * basis, folds bytes in with HashCore and returns the hash in HashFinal. FNV1_32 multiplies then
 * XORs, while FNV1a_32 XORs then multiplies. ModifiedFNV1_32 reuses the FNV1_32 loop and adds
 * extra bit mixing at the end.
 */
using System;
using System.Security.Cryptography;

namespace Destiny.Framework
{
    public class FNV1_32 : HashAlgorithm
    {
        // seed hash value (not to be used for actual hashing).
        // These would be specific to the actual hash size / HashAlgorithm type.
        // 0x811c9dc5 for 32 bit
        private static readonly uint FNV_prime = (uint)0x01000193;
        private static readonly uint offset_basis = (uint)2166136261;

        /// <summary>
        /// Running state shared by HashCore and HashFinal. Initialize resets it, and HashAlgorithm
        /// also calls Initialize after a completed hash, so an instance can be reused.
        /// </summary>
        protected uint hash;

        public FNV1_32()
        {
            HashSizeValue = 32;
            Initialize();
        }

        public override void Initialize()
        {
            hash = offset_basis;
        }

        /// <summary>
        /// Hashes the core.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="ibStart">The ib start.</param>
        /// <param name="cbSize">Size of the cb.</param>
        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            // Only the slice of cbSize bytes starting at ibStart is hashed; uint multiplication
            // wraps modulo 2^32 in the default unchecked context.
            int end = ibStart + cbSize;
            for (int i = ibStart; i < end; i++)
            {
                // the actual FNV1 algorithm
                hash = (hash * FNV_prime) ^ array[i];
            }
        }

        /// <summary>
        /// Gets the hash result in the machine's byte order.
        /// </summary>
        /// <returns></returns>
        protected override byte[] HashFinal()
        {
            // BitConverter uses the machine's byte order, so the four output bytes are
            // little-endian on common hardware and reversed on a big-endian one.
            return BitConverter.GetBytes(hash);
        }
    }

    public class FNV1a_32 : HashAlgorithm
    {
        // seed hash value (not to be used for actual hashing).
        // These would be specific to the actual hash size / HashAlgorithm type.
        // 0x811c9dc5 for 32 bit
        private static readonly uint FNV_prime = (uint)0x01000193;
        private static readonly uint offset_basis = (uint)2166136261;

        protected uint hash;

        public FNV1a_32()
        {
            HashSizeValue = 32;
            Initialize();
        }

        public override void Initialize()
        {
            hash = offset_basis;
        }

        /// <summary>
        /// Hashes the core.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="ibStart">The ib start.</param>
        /// <param name="cbSize">Size of the cb.</param>
        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            // Same slice rules as FNV1_32; only the order of the XOR and the multiply differs.
            int end = ibStart + cbSize;
            for (int i = ibStart; i < end; i++)
            {
                // the actual FNV1a algorithm
                hash = (hash ^ array[i]) * FNV_prime;
            }
        }

        /// <summary>
        /// Gets the hash result in the machine's byte order.
        /// </summary>
        /// <returns></returns>
        protected override byte[] HashFinal()
        {
            return BitConverter.GetBytes(hash);
        }
    }

    public class ModifiedFNV1_32 : FNV1_32
    {
        /// <summary>
        /// The base constructor sets the 32-bit size and seeds the hash, so nothing more is needed
        /// here.
        /// </summary>
        public ModifiedFNV1_32()
        {
        }

        protected override byte[] HashFinal()
        {
            // The FNV hash mixes bits to the left; these extra steps mix them to the right.
            hash += hash << 13;
            hash ^= hash >> 7;
            hash += hash << 3;
            hash ^= hash >> 17;
            hash += hash << 5;

            // The mixing overwrites the stored hash, which causes no harm because Initialize
            // reseeds it before the next computation.
            return BitConverter.GetBytes(hash);
        }
    }
}
