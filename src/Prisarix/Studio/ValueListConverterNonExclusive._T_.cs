/*
 * A variant whose list is non-exclusive: ConvertFrom parses unlisted strings with the value type's
 * converter.
 */
using System.ComponentModel;

namespace Prisarix.Studio
{
    public abstract class ValueListConverterNonExclusive<TObj, T> : ValueListConverter<TObj, T> where TObj : class
    {
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
