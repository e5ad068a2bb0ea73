/*
 * When a user creates a DWG file record, asks them to pick a drawing and, if one is chosen, stores
 * its bytes and bare file name on the new object through the data type's field descriptors.
 */
#region Using

using System.IO;
using JetBrains.Annotations;
using Prisarix.Data.Forms.Design;
using Prisarix.Reflection;

#endregion

namespace Prisarix.Data.DbObjects;

/// <summary>
///     Конфигуратор объекта БД при его создании в бд
/// </summary>
[UsedImplicitly]
internal class DbDwgFileInit : IDbObjectUserCreateInitializator
{
    #region Методы

    /// <summary>
    ///     Настроить объект
    /// </summary>
    /// <param name="obj">Объект</param>
    public void Init(IDataObject obj)
    {
        var dwgFileData = DbDwgFileEditor.ChoseDwg(out var fileName);
        // A null result means nothing was chosen, and the new object is left as created.
        if (dwgFileData != null)
        {
            var dwgFileProperty = (IItemProperty)obj.DataType.DataFieldsPrimitive[DbDwgFiles.DwgFileField];
            dwgFileProperty.SetValue(obj, dwgFileData);
            var textProperty = (IItemProperty)obj.DataType.DataFieldsPrimitive["Text"];
            textProperty.SetValue(obj, Path.GetFileName(fileName));
        }
    }

    #endregion
}
