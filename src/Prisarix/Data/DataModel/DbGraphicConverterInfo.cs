using System.Collections.Generic;
using System.Runtime.Serialization;
using Guard;

namespace Prisarix.Data.DataModel
{
    /// <summary>
    /// Представляет информацию о конвертации графических данных для объектов базы данных.
    /// </summary>
    [DataContract]
    public sealed class DbGraphicConverterInfo
    {
        /// <summary>
        /// Имена классов конвертеров графических данных.
        /// </summary>
        [DataMember]
        public List<string> Names;

        /// <summary>
        /// Создает новый экземпляр класса <see cref="DbGraphicConverterInfo"/>.
        /// </summary>
        public DbGraphicConverterInfo()
        {
            // Starts with an empty list so serialization and callers never see a null Names.
            Names = new List<string>();
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="DbGraphicConverterInfo"/>.
        /// </summary>
        /// <param name="names">Имена классов конвертеров графических данных.</param>
        /// <exception cref="ArgumentException"><paramref name="names" /> имеет значение <see langword="null" />.</exception>
        public DbGraphicConverterInfo(List<string> names)
        {
            // The given list is kept as is, not copied, so later changes by the caller show up in
            // Names.
            ThrowIf.Argument.IsNull(names, nameof(names));
            Names = names;
        }
    }
}
