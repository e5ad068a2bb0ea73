using System.Collections.Generic;
using Prisarix.EBimSerializer.Serialize;
using EbimPropertyInfo = Prisarix.EBimSerializer.Serialize.PropertyInfo;

namespace Prisarix.EBimTools;

/// <summary>
/// Интерфейс генератора EBim-свойств.
/// </summary>
public interface IEBimPropertyGenerator
{
    /// <summary>
    /// Создать свойства EBim-элемента.
    /// </summary>
    /// <param name="obj"> Объект, для которого нужно создать свойства. </param>
    IReadOnlyList<EbimPropertyInfo> CreateEBimProperties(object obj);
}
