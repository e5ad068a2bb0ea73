using System;

namespace Prisarix.Piping.Common.Fitting
{
    /// <summary>
    /// Элемент фитинга, предоставляющий тип данных в базе
    /// </summary>
    public interface ITbFittingDbProviderElement
    {
        /// <summary>
        /// The type of the database record this element refers to.
        /// </summary>
        Type UserDbIdType { get; }
    }
}
