using System;
using System.Collections.Generic;

using JetBrains.Annotations;

namespace Prisarix.Data.Forms
{
    /// <summary>
    /// Сервис для сбора всех <see cref="IDbPropertyCustomControl"/>
    /// </summary>
    public interface ICustomControlCollectorService
    {
        /// <summary>
        /// Коллекширует все пользовательские контролы
        /// </summary>
        [NotNull]
        IReadOnlyCollection<Type> CustomControlTypes { get; }
    }
}
