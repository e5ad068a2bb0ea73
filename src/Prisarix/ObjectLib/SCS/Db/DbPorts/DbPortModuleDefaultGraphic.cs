using Prisarix.CAE.Db.Space;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.SCS.Db.DbPorts;

/// <summary>
/// 3D-представление модуля порта по умолчанию: тёмный параллелепипед шириной 13 мм, габаритом 13 мм и толщиной 2 мм.
/// </summary>
internal sealed class DbPortModuleDefaultGraphic
{
    #region Field

    /// <summary>
    /// Dark grey with alpha 1, so the box is fully opaque.
    /// </summary>
    private static readonly EntityColor Color = new(0.2, 0.2, 0.2, 1);
    private static readonly Matrix3d Identity = new();

    /// <summary>
    /// Размер модуля порта по умолчанию
    /// </summary>
    public const double DefaultWidth = 13;
    /// <summary>
    /// Default sizes are in millimetres, and they apply only when the given size is not positive.
    /// </summary>
    public const double DefaultHeight = 13;
    public const double DefaultDepth = 2;

    /// <summary>
    /// Допуск, меньше которого размер признаётся неизменившимся и кэшированная геометрия переиспользуется.
    /// </summary>
    private const double SizeEpsilon = 1e-6;

    /// <summary>
    /// Кэшированная геометрия – пересоздаётся только при изменении размера,
    /// поэтому каждый вызов Get() с теми же размерами возвращает одну и ту же ссылку на неё.
    /// </summary>
    private DbSpaceGraphics? _cached;
    /// <summary>
    /// These hold the requested sizes as passed in, not the sizes after defaults are applied. So a
    /// request of 0 and a later request of -1 build the same box twice.
    /// </summary>
    private double _cachedWidth;
    private double _cachedHeight;
    private double _cachedDepth;

    #endregion Field

    #region Property

    /// <summary>
    /// Возвращает геометрию для указанного размера, используя кэш, если параметры не изменились.
    /// </summary>
    public IDbGraphic Get(double width, double height, double depth)
    {
        // All three sizes must match within 1e-6 for the cached box to be reused. Any other change
        // rebuilds it.
        if (_cached is not null
            && _cachedWidth.EqualsWithEpsilon(width, SizeEpsilon)
            && _cachedHeight.EqualsWithEpsilon(height, SizeEpsilon)
            && _cachedDepth.EqualsWithEpsilon(depth, SizeEpsilon))
        {
            return _cached;
        }

        // The cache is per instance and has no locking, so one instance should not be shared
        // across threads.
        _cachedWidth = width;
        _cachedHeight = height;
        _cachedDepth = depth;
        _cached = Create(width, height, depth);
        return _cached;
    }

    /// <summary>
    /// Создаёт геометрию по местным размерам – строится в локальной СК (вдоль оси Y), как и остальная геометрия продукта.
    /// При недостающих или некорректных размерах используется размер по умолчанию.
    /// </summary>
    private static DbSpaceGraphics Create(double width, double height, double depth)
    {
        // Any size of zero or less falls back to its default. For example, (0, 20, -1) gives a 13
        // × 20 × 2 box.
        var w = width > 0 ? width : DefaultWidth;
        var h = height > 0 ? height : DefaultHeight;
        var d = depth > 0 ? depth : DefaultDepth;

        // The box spans x from -w/2 to w/2, y from -d to 0 and z from 0 to h. Its front face lies
        // on y = 0 and its depth extends toward -Y.
        return DbSpaceBoxGraphics.Create(new Point3d(-w / 2, -d, 0), new Point3d(w / 2, 0, h), Identity, Color);
    }

    #endregion Property
}
