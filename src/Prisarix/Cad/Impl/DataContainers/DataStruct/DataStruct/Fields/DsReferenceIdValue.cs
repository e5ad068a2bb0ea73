using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct.Fields;

/// <summary>
/// Single ReferenceId field; the layout lives in the static helpers so the array field writes
/// identical items.
/// </summary>
public sealed class DsReferenceIdValue : DsValue<ReferenceId>
{
    public override void LoadValue(IDataObjectFiler filer)
    {
        Value = LoadReferenceIdValue(filer);
    }

    public override void SaveValue(IDataObjectFiler filer)
    {
        SaveReferenceIdValue(filer, Value);
    }

    // Функция записывает ReferenceId в Filer
    public static void SaveReferenceIdValue(IDataObjectFiler filer, ReferenceId refId)
    {
        // Записываем PaperId
        filer.WriteLong(refId.AcId.paperId);
        // Если PaperId == -1, значит (наверное) это мягкая ссылка
        if (refId.AcId.paperId == -1)
        {
            // Записываем ObjId
            filer.WriteSoftPointerId(refId.ObjId);
            // With paperId -1 only the soft pointer follows; no handle is written, and the loader
            // depends on that.
            return;
        }
        // Записываем Handle
        filer.WriteHandle(refId.AcId.handle);
    }

    // Функция считывает ReferenceId из Filer
    public static ReferenceId LoadReferenceIdValue(IDataObjectFiler filer)
    {
        // Считываем PaperId
        var paperId = filer.ReadLong();
        // Если PaperId == -1, значит (наверное) это мягкая ссылка
        if (paperId == -1)
        {
            // Считываем ObjId
            var objId = filer.ReadSoftPointerId();
            // Handle is rebuilt from the object id, so a soft reference comes back with both a
            // handle and an id.
            return new ReferenceId(filer.GetHandleById(objId), -1, objId);
        }
        // Считываем Handle
        var handle = filer.ReadHandle();
        // Non-soft reference keeps only handle and paperId; ObjId stays null.
        return new ReferenceId(handle, (int)paperId, ObjectId.Null);
    }
}
