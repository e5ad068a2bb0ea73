using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Окно выбора этажа: какие этажи уже есть и где предложить новый.
/// </summary>
public interface ILevelPicker
{
    /// <summary>
    /// Возвращает выбранный этаж или null, если выбор отменен.
    /// <paramref name="levels"/> — этажи, что уже есть в корпусе.
    /// <paramref name="nextElevation"/> — где предложить новый этаж по умолчанию.
    /// </summary>
    LevelChoice? Pick(ImmutableArray<LevelOption> levels, double nextElevation);
}
