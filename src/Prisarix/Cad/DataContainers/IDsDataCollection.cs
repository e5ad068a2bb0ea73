/*
 * A collection of IDsData entries keyed by field name, where one field can hold several entries,
 * as GetDsData returns a list. Its modification tracking, copying and reference gathering match
 * the same-named members of IDsData, but they return read-only lists.
 */
using System.Collections.Generic;

using Prisarix.Acad;

namespace Prisarix.Cad.DataContainers
{
    /// <summary>
    /// Интерфейс описывает класс коллекции ассоциированных данных 
    /// </summary>
    public interface IDsDataCollection
    {
        IDsData AddDsData(string fieldName, string dataName);
        void RemDsData(string fieldName);
        IReadOnlyList<IDsData> GetDsData(string fieldName);
        IDsData GetDsDataFirst(string fieldName);
        void Clear();
        /// <summary>
        /// Count and FieldNames are read-only; entries change only through AddDsData, RemDsData and
        /// Clear.
        /// </summary>
        int Count { get; }
        IReadOnlyCollection<string> FieldNames { get; }
        void ReleaseModify();
        bool IsModified();
        void CopyStruct(IDsDataCollection srcDataCollection, bool isDeepClone);

        IReadOnlyList<ObjectId> GetHardSubDataIds();
        IReadOnlyList<ReferenceId> GetReferenceIds(bool isRecursive);

        void ClearObjectReferences(IReadOnlyList<ObjectId> translationIds);
    }
}
