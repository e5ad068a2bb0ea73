/*
 * Binds an IDataSerializationConverter to a fixed parameter that may be null, so both conversion
 * directions always receive the same parameter.
 */
using JetBrains.Annotations;
using Prisarix.Data.SerializationConverters;

namespace Prisarix.Data
{
    internal class SerializationConverter
    {
        public SerializationConverter(IDataSerializationConverter converter, [CanBeNull] object parameter)
        {
            Parameter = parameter;
            Converter = converter;
        }

        public IDataSerializationConverter Converter { get; }

        [CanBeNull] public object Parameter { get; }

        /// <summary>
        /// The annotation declares that a non-null input yields a non-null result.
        /// </summary>
        [ContractAnnotation("value:notnull => notnull")]
        public object Convert([CanBeNull] object value)
        {
            return Converter.Convert(value, Parameter);
        }

        [ContractAnnotation("value:notnull=>notnull")]
        public object ConvertBack([CanBeNull] object value)
        {
            return Converter.ConvertBack(value, Parameter);
        }
    }
}
