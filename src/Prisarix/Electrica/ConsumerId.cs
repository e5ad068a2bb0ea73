/*
 * Value key that identifies a consumer by the object it connects to and a numeric consumer id.
 * Equality covers both fields, and ordering sorts by object first, then by consumer id.
 */
#region Using Directives

using System;
using Prisarix.Acad;

#endregion

namespace Prisarix.Electrica
{
    public struct ConsumerId : IComparable<ConsumerId>
    {
        /// <summary>
        /// Объект подключения потребителя 
        /// </summary>
        public GlobalId ObjId;

        /// <summary>
        /// ID потребителя
        /// </summary>
        public int ConsId;

        public ConsumerId(GlobalId objId, int consId)
        {
            ObjId = objId;
            ConsId = consId;
        }

        /// <summary>
        /// Two ids are equal only when both the object id and the consumer id match.
        /// </summary>
        public bool Equals(ConsumerId other)
        {
            return ObjId.Equals(other.ObjId) && ConsId == other.ConsId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // Null, and boxed values of any other type, compare unequal.
            return obj is ConsumerId && Equals((ConsumerId)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing in a checked
            // build; ConsId is then XORed in.
            unchecked
            {
                return (ObjId.GetHashCode() * 397) ^ ConsId;
            }
        }

        public static bool operator ==(ConsumerId obj1, ConsumerId obj2)
        {
            return obj1.Equals(obj2);
        }

        public static bool operator !=(ConsumerId obj1, ConsumerId obj2)
        {
            return !(obj1 == obj2);
        }

        #region Implementation of IComparable<in ConsumerId>

        /// <summary>
        /// Explicit, so it is reached only through IComparable&lt;ConsumerId&gt;, such as by
        /// default sorting. For example, (X,5) sorts before (X,7), and a smaller ObjId wins
        /// regardless of ConsId.
        /// </summary>
        int IComparable<ConsumerId>.CompareTo(ConsumerId other)
        {
            var rez = ObjId.CompareTo(other.ObjId);
            if (rez != 0)
            {
                return rez;
            }

            return ConsId.CompareTo(other.ConsId);
        }

        #endregion
    }
}
