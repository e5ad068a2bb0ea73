/*
 * Identifier made of a paper id, two uint handle parts and a CountId. Equality and hashing cover
 * all four fields, so two ids that differ only in CountId are distinct. The copy constructor
 * derives such a sibling by keeping the first three fields and taking a new CountId.
 */
using System;
using Prisarix.Common.Guard;
using Newtonsoft.Json;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class EBimGlobalId : IEquatable<EBimGlobalId>
    {
        public int PaperId { get; }

        public uint HandleIdLow { get; }

        public uint HandleIdHigh { get; }

        public int CountId { get; }

        /// <summary>
        /// Json.NET rebuilds through the private constructor below, which restores a serialized
        /// CountId. This constructor always sets CountId to 0.
        /// </summary>
        public EBimGlobalId(int paperId, uint handleIdLow, uint handleIdHigh)
        {
            PaperId = paperId;
            HandleIdHigh = handleIdHigh;
            HandleIdLow = handleIdLow;
            CountId = 0;
        }

        /// <summary>
        /// Chaining runs the public constructor first, so the assignment below replaces the 0 it
        /// stored.
        /// </summary>
        [JsonConstructor]
        private EBimGlobalId(int paperId, uint handleIdLow, uint handleIdHigh, int countId)
            : this(paperId, handleIdLow, handleIdHigh)
        {
            CountId = countId;
        }

        /// <summary>
        /// Copies PaperId and both handle parts and replaces only CountId. For example, (5, 7, 0,
        /// 0) with countId 2 becomes (5, 7, 0, 2), which no longer equals the source.
        /// </summary>
        public EBimGlobalId(EBimGlobalId globalId, int countId)
        {
            Guard.ThrowIf.Argument.IsNull(globalId, nameof(globalId));
            PaperId = globalId.PaperId;
            HandleIdHigh = globalId.HandleIdHigh;
            HandleIdLow = globalId.HandleIdLow;
            CountId = countId;
        }

        public bool Equals(EBimGlobalId other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return PaperId == other.PaperId
                && HandleIdLow == other.HandleIdLow
                && HandleIdHigh == other.HandleIdHigh
                && CountId == other.CountId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is EBimGlobalId globalId 
                && Equals(globalId);
        }

        /// <summary>
        /// The uint handle parts enter the fold cast to int. Each step multiplies the running value
        /// by 397 before XORing in the next field, in the same order as ToString prints them.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = PaperId;
            hashCode = (hashCode * 397) ^ (int)HandleIdLow;
            hashCode = (hashCode * 397) ^ (int)HandleIdHigh;
            hashCode = (hashCode * 397) ^ CountId;
            return hashCode;
        }

        public override string ToString()
        {
            // Space-separated in the order PaperId, HandleIdLow, HandleIdHigh, CountId, for
            // example "5 7 0 2".
            return $"{PaperId} {HandleIdLow} {HandleIdHigh} {CountId}";
        }
    }
}
