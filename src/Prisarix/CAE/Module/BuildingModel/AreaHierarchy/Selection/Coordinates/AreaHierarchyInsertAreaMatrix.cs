using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;

using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

/// <summary>
/// Saved insertion placement for one hierarchy root: a point (X, Y, Z) and a rotation about Z in
/// degrees. Rows are matched to a root by RootKind and RootKey.
/// </summary>
[ItemSerializable]
public sealed class AreaHierarchyInsertAreaMatrix
{
    /// <summary>
    /// Ключ корневого контура иерархии.
    /// </summary>
    private string _rootKind = string.Empty;

    /// <summary>
    /// Идентификатор корневого контура иерархии.
    /// </summary>
    private string _rootKey = string.Empty;

    private string _name = string.Empty;

    /// <summary>
    /// Parameterless constructor used for deserialization; all strings start empty, never null.
    /// </summary>
    public AreaHierarchyInsertAreaMatrix() { }

    /// <summary>
    /// Создает матрицу иерархии.
    /// </summary>
    /// <param name="rootKind">Ключ строки иерархии дерева контуров с матрицами.</param>
    /// <param name="rootKey">Идентификатор строки иерархии дерева контуров с матрицами.</param>
    /// <param name="name">Имя матрицы.</param>
    /// <exception cref="ArgumentNullException">rootKind, rootKey или name равен null.</exception>
    internal AreaHierarchyInsertAreaMatrix(string rootKind, string rootKey, string name)
    {
        ThrowIf.Argument.IsNull(rootKind);
        ThrowIf.Argument.IsNull(rootKey);
        ThrowIf.Argument.IsNull(name);

        _rootKind = rootKind;
        _rootKey = rootKey;
        _name = name;
    }

    [ColumnInfo(Name = "RootKind")]
    public string RootKind
    {
        get => _rootKind;
        set
        {
            ThrowIf.Argument.IsNull(value);
            _rootKind = value;
        }
    }

    [ColumnInfo(Name = "RootKey")]
    public string RootKey
    {
        get => _rootKey;
        set
        {
            ThrowIf.Argument.IsNull(value);
            _rootKey = value;
        }
    }

    [ColumnInfo(Name = "Name")]
    public string Name
    {
        get => _name;
        set
        {
            ThrowIf.Argument.IsNull(value);
            _name = value;
        }
    }

    /// <summary>
    /// Marks the placement used last for its root; the view model picks it first when a root is
    /// selected.
    /// </summary>
    [ColumnInfo(Name = "LastUsed")]
    public bool LastUsed { get; set; }

    #region Координаты

    /// <summary>
    /// X координата точки вставки
    /// </summary>
    [ColumnInfo(Name = "X")]
    public double X { get; set; }

    /// <summary>
    /// Y координата точки вставки
    /// </summary>
    [ColumnInfo(Name = "Y")]
    public double Y { get; set; }

    /// <summary>
    /// Z координата точки вставки
    /// </summary>
    [ColumnInfo(Name = "Z")]
    public double Z { get; set; }

    /// <summary>
    /// Угол поворота
    /// </summary>
    [ColumnInfo(Name = "RotationAngle")]
    public double RotationAngle { get; set; }

    #endregion

    #region Служебные поля

    /// <summary>
    /// Example: Name "A", X=1, Y=2, Z=0, angle 90 gives "A [X=1, Y=2, Z=0, ∠=90°]"; the numbers use
    /// the current culture format.
    /// </summary>
    public string FullName => $"{Name} [X={X}, Y={Y}, Z={Z}, ∠={RotationAngle}°]";

    /// <summary>
    /// Точка вставки
    /// </summary>
    public Point3d InsertPosition
        => new(X, Y, Z);

    /// <summary>
    /// Направление оси X после поворота
    /// </summary>
    public Point3d InsertRotationAngle
    {
        get
        {
            var vector = Point3d.AxeX;
            // The angle is stored in degrees and converted here; 90 turns the X axis into the Y
            // axis.
            return vector.GetRotated(Point3d.AxeZ, RotationAngle.ToRadians());
        }
    }

    /// <summary>
    /// Пустой ли экземпляр
    /// </summary>
    public bool IsEmpty { get
        => InsertPosition.IsZeroLength && InsertRotationAngle.IsCodirectional(Point3d.AxeX);
    }

    #endregion

    /// <summary>
    /// Shared instance with name "-" and zero placement; being static, any change to it is seen by
    /// every user.
    /// </summary>
    public static readonly AreaHierarchyInsertAreaMatrix EmptyMatrix = new()
    {
        Name = "-"
    };
}
