#region using

using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Studio.DocCore;

#endregion

namespace Prisarix.CAE;

/// <summary>
///   Класс фильтрации объектов спецификации
/// </summary>
public sealed class SpecObjectsFilter : IDocumentObjectsFilter
{
    #region методы

    /// <summary>
    ///   Нужно ли считать значения объекта и включать в документ
    /// </summary>
    /// <param name="obj"> Объект </param>
    public bool UseObjectInDocument(object obj)
    {
        // Anything that is not a specification object is never included; the remaining checks run
        // only on such objects.
        IDbSpecificationObject? dbObject = obj as IDbSpecificationObject;
        if (dbObject is null)
        {
            return false;
        }

        // A DbId of -1 marks an object without a database record, and it is excluded.
        if (dbObject.DbId == -1)
        {
            return false;
        }

        if (!dbObject.IsSpec)
        {
            return false;
        }

        // Zero or a negative count excludes the object even when IsSpec is true.
        return dbObject.SpecCount > 0;
    }

    #endregion
}
