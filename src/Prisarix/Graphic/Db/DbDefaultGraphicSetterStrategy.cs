/*
 * Fallback strategy that ignores the source object. It returns the first default-table row whose
 * main primitive field, converted to text and lower-cased, contains "default". MainField comes
 * from the table given to the constructor and is read from the rows of the table given to
 * FindDataObject.
 */
using System.Linq;
using Prisarix.Data;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Стратегия получения графика с именем по умолчанию.
/// </summary>
public sealed class DbDefaultGraphicSetterStrategy : IDefaultGraphicStrategy
{
    #region Protected members

    public IDataField MainField { get; }

    #endregion

    #region Конструкторы

    public DbDefaultGraphicSetterStrategy(IDataTypedSource dataTable)
    {
        // A null DataType, or no primitive field marked Main, leaves this null, and then no row
        // ever matches.
        MainField = dataTable.DataType
                ?.DataFields.OfType<IDataFieldPrimitive>()
                .FirstOrDefault(f => f.Main);
    }

    #endregion

    #region IDefaultGraphicStrategy

    public IDataObject FindDataObject(IDataObject srcObject, IDataTypedSource dataTable)
    {
        return dataTable.DataObjects.FirstOrDefault(IsDefaultObject);
    }

    #endregion

    #region Private members

    private bool IsDefaultObject(IDataObject srcObject)
    {
        if (MainField is null)
        {
            return false;
        }

        var nameValue = MainField.GetValue(srcObject);
        // For example, "Default_Pipe" becomes "default_pipe" and matches; a null value does not
        // match.
        return nameValue?.ToString()?.ToLower().Contains("default") == true;
    }

    #endregion
}
