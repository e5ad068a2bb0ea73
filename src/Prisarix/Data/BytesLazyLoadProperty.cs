/*
 * Declares a lazily loaded database field whose value is a byte array, with no extra behaviour.
 */
using Prisarix.Data.LazyLoad;

namespace Prisarix.Data
{
    public sealed class BytesLazyLoadProperty : DbLazyLoadProperty<byte[]>
    {
        public BytesLazyLoadProperty(string fieldName, byte[] defVal)
            : base(fieldName, defVal)
        {
        }
    }
}
