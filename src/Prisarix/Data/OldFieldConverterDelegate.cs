using System.Collections.Generic;
using Prisarix.Studio.Forms;

namespace Prisarix.Data;

/// <summary>
/// Переносит данные из столбцов со старыми именами полей в новые.
/// </summary>
/// <param name="dataSource">Источник данных.</param>
/// <param name="converters">Поля, столбцы которых переименованы, и атрибуты со старыми именами.</param>
/// <param name="progressState">Состояние индикатора хода работы.</param>
public delegate void OldFieldConverterDelegate(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState);
