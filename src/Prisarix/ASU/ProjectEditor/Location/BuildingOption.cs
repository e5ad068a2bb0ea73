using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Пункт списка зданий.
/// </summary>
/// <param name="Building">Ссылка на здание или <c>null</c> для пункта без здания.</param>
/// <param name="Text">Подпись пункта списка.</param>
public sealed record BuildingOption(RowRef? Building, string Text);
