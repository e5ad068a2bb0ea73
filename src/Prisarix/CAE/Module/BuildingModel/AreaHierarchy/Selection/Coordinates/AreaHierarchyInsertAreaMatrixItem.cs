/*
 * Exposes one insert matrix as an editable tree item whose name, X, Y, Z and rotation angle appear
 * in that order in the property grid. Each setter writes straight into the wrapped matrix and then
 * calls OnTextChanged, because the item's Text is the matrix's FullName, which contains all five
 * values.
 */
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;

internal sealed class AreaHierarchyInsertAreaMatrixItem : ItemComposite
{
    public AreaHierarchyInsertAreaMatrixItem(AreaHierarchyInsertAreaMatrix matrix)
    {
        ThrowIf.Argument.IsNull(matrix);
        // The matrix is kept by reference, so every edit through this item changes that same
        // instance.
        Matrix = matrix;
    }

    public AreaHierarchyInsertAreaMatrix Matrix { get; }

    /// <summary>
    /// For name Base at X=1, Y=2, Z=0 with angle 90, this gives "Base [X=1, Y=2, Z=0, ∠=90°]".
    /// </summary>
    public override string Text
        => Matrix.FullName;

    [PropertyOrder(1), Property(Text = PlatformLocalizationDictionary.Название, Category = PlatformLocalizationDictionary.Основные)]
    public string MatrixName
    {
        get => Matrix.Name;
        set
        {
            // A null name throws here, before the matrix is changed or OnTextChanged is raised.
            ThrowIf.Argument.IsNull(value);
            Matrix.Name = value;
            OnTextChanged();
        }
    }

    [PropertyOrder(2), Property(Text = "X", Category = PlatformLocalizationDictionary.Основные)]
    public double X
    {
        get => Matrix.X;
        set
        {
            Matrix.X = value;
            OnTextChanged();
        }
    }

    [PropertyOrder(3), Property(Text = "Y", Category = PlatformLocalizationDictionary.Основные)]
    public double Y
    {
        get => Matrix.Y;
        set
        {
            Matrix.Y = value;
            OnTextChanged();
        }
    }

    [PropertyOrder(4), Property(Text = "Z", Category = PlatformLocalizationDictionary.Основные)]
    public double Z
    {
        get => Matrix.Z;
        set
        {
            Matrix.Z = value;
            OnTextChanged();
        }
    }

    [PropertyOrder(5), Property(Text = PlatformLocalizationDictionary.Угол, Category = PlatformLocalizationDictionary.Основные)]
    public double RotationAngle
    {
        get => Matrix.RotationAngle;
        set
        {
            Matrix.RotationAngle = value;
            OnTextChanged();
        }
    }
}
