using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Кабельный канал, взятый из размещения в шкафу.
/// </summary>
public sealed class ArrangedDuct : ArrangedStrip
{
    /// <summary>
    /// Сечение кабельного канала, если в каталоге габариты не заданы.
    /// </summary>
    private const double DefaultSection = 60;

    /// <summary>
    /// Инициализирует экземпляр кабельного канала.
    /// </summary>
    /// <param name="placement">Закрепление в шкафу.</param>
    internal ArrangedDuct(DbAsuCabinetPlacement placement)
        : base(placement, DefaultSection, DefaultSection)
    {
    }
}
