using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Часть размещения в шкафу: монтажная полка, кабельный канал или устройство.
/// </summary>
public abstract class ArrangedPart
{
    /// <summary>
    /// Прямоугольник части на монтажной плате.
    /// </summary>
    public abstract PlateRect Bounds { get; }

    /// <summary>
    /// Точка привязки части, левый нижний угол которой стоит
    /// в <paramref name="left"/>; <paramref name="bottom"/>.
    /// </summary>
    public abstract (double Left, double Bottom) AnchorFor(double left, double bottom);

    /// <summary>
    /// Works out where the part ends up when dragged to left; bottom, snapping within reach to
    /// other parts and the plate.
    /// </summary>
    internal abstract PartLanding Land(
        CabinetArrangement arrangement,
        double left,
        double bottom,
        double reach);

    /// <summary>
    /// Инициализирует экземпляр.
    /// </summary>
    /// <param name="row">Строка размещения в шкафу или <see langword="null"/>.</param>
    private protected ArrangedPart(DbAsuCabinetPlacement? row)
    {
        // Null means the part is not placed yet; derived types read it to tell placed from
        // unplaced.
        Row = row;
    }

    /// <summary>
    /// Строка размещения в шкафу или <see langword="null"/>, если часть
    /// ещё не размещена.
    /// </summary>
    public DbAsuCabinetPlacement? Row { get; }

    /// <summary>
    /// Выходит ли часть за пределы монтажной платы.
    /// </summary>
    public bool IsOutsidePlate { get; internal set; }

    /// <summary>
    /// Пересекается ли часть с другими частями.
    /// </summary>
    public bool Overlaps { get; internal set; }
}
