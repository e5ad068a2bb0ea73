using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Native component contract; string arguments cross as UTF-8 standard strings and arrays come
    /// back through the named create/delete functions in CwCenterCore.dll, so the native side
    /// allocates and frees them.
    /// </summary>
    [NativeComponent]
    public interface IWoUgoManager: IWlAppModuleComponent
    {

        /// <summary>
        /// Registers a symbol file by path; RemUgoFile takes the same path form to unregister it.
        /// </summary>
        ErrCode AddUgoFile([MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)] [Ref] string fName);
        ErrCode RemUgoFile([MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)] [Ref] string fName);

        /// <summary>
        ///  собирает все файлы с уго и подуго
        /// </summary>
        ErrCode GetUgoFiles([MarshalAsPrisarixArray(NativeArrayType.Std_Vector_String2_Utf8, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] fName);

        /// <summary>
        /// Rebuilds the symbol base from the registered files, so call it after adding or removing
        /// files if lists must reflect the change.
        /// </summary>
        ErrCode ReloadUgoBase();

        /// <summary>
        /// Lists symbols from the whole base, while GetUgoListFromCurFile limits the list to the
        /// current drawing.
        /// </summary>
        ErrCode GetUgoList([MarshalAsPrisarixArray(NativeArrayType.Std_Vector_WlAcadUgoData, "CwCenterCore.dll", "CreateWlAcadUgoDataArray", "DeleteWlAcadUgoDataArray")] out WoUgoData[] list);

        ErrCode GetUgoListFromCurFile([MarshalAsPrisarixArray(NativeArrayType.Std_Vector_WlAcadUgoData, "CwCenterCore.dll", "CreateWlAcadUgoDataArray", "DeleteWlAcadUgoDataArray")] out WoUgoData[] list);

        /// <summary>
        /// Looks a symbol up by both file and name; the id is only meaningful when the returned
        /// code reports success.
        /// </summary>
        ErrCode GetUgoId(out ObjectId ugoId, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string fileName, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string ugoName);

        /// <summary>
        /// Reads symbol data attached to a wise object, which is addressed by GlobalId rather than
        /// by ObjectId.
        /// </summary>
        ErrCode GetWoUgoData(GlobalId woId, out WoUgoData data);

        /// <summary>
        /// Возвращает Id созданного View
        /// </summary>
        ObjectId CopyUgoViewToDb(GlobalId ugoId, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string dbName = "");

        /// <summary>
        /// Возвращает Id созданного слоя в dstDb
        /// </summary>
        ObjectId CopyLayerToDb([MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string lName, int srcDbId, int dstDbId);

        /// <summary>
        /// Возвращает Id созданного стиля в dstDb
        /// </summary>
        ObjectId CopyDimStyleToDb([MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string dimStyleName, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string dbFileName, int dstDbId);

        /// <summary>
        /// Block-level counterpart of GetWoUgoData, keyed by the block's ObjectId.
        /// </summary>
        ErrCode GetBlockUgoData(ObjectId blkId, out WoUgoData data);

        /// <summary>
        /// Data is passed by reference into native code and written onto the block.
        /// </summary>
        ErrCode SetBlockUgoData(ObjectId blkId, [Ref] WoUgoData data);

        /// <summary>
        /// Функция взаимодействует с пользователем: назначает базовую точку блоку путем выделения объектов
        /// </summary>
        ErrCode SetPlugPoint();

        /// <summary>
        /// Looks a symbol up by name alone, without naming its file.
        /// </summary>
        ErrCode GetUgoData([MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string ugoName, out WoUgoData data);

        /// <summary>
        /// Перезагружает ugo
        /// </summary>
        /// <param name="fName">Путь к файлу</param>
        /// <param name="uName">Имя Ugo</param>
        ErrCode ReloadUgo([MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string fName,
             [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string uName);

        /// <summary>
        /// Получить информацию о блоках из файла (Только AutoCadFileName)
        /// </summary>
        /// <param name="fName">Имя файла</param>
        /// <param name="blockNames">Имена блоков</param>
        /// <param name="blockIds">Идентификаторы блоков</param>
        ErrCode GetFileBlocks([MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string fName,
            [MarshalAsPrisarixArray(NativeArrayType.Std_Vector_String2_Utf8, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] blockNames,
            [MarshalAsPrisarixArray(NativeArrayType.Std_Vector_ObjectId, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")]out ObjectId[] blockIds);

        /// <summary>
        /// Получить информацию о присутствующих в текущем файле блоках (Только AutoCadFileName)
        /// </summary>
        /// <param name="blockNames">Имена блоков</param>
        /// <param name="blockIds">Идентификаторы блоков</param>
        ErrCode GetAllBlockList(
            [MarshalAsPrisarixArray(NativeArrayType.Std_Vector_ObjectId, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")]out ObjectId[] blockIds,
            [MarshalAsPrisarixArray(NativeArrayType.Std_Vector_String2_Utf8, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] blockNames);

        /// <summary>
        /// Копировать entities из блока в текущую базу данных
        /// </summary>
        /// <param name="resEntIds">Идентификаторы entity</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="ugoName">Имя блока</param>
        /// <returns>Код результата</returns>
        ErrCode CopyBlock([MarshalAsPrisarixArray(NativeArrayType.Std_Vector_ObjectId, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")]out ObjectId[] resEntIds, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string fileName, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string ugoName);

        /// <summary>
        /// Копировать entities из блока в текущую базу данных
        /// </summary>
        /// <param name="entIds">Идентификаторы entity</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="ugoName">Имя блока</param>
        /// <returns>Код результата</returns>
        ErrCode CopyBlock([MarshalAsPrisarixArray(NativeArrayType.Std_Vector_ObjectId, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")]out ObjectId[] entIds, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)] [Ref] string fileName, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string ugoName, ObjectId ownerId);

        /// <summary>
        /// Копия блока blkId в dstDb
        /// </summary>
        /// <returns>Id блока в базе dstDb</returns>
        ObjectId CopyBlock(ObjectId blkId, ObjectId dstDb);

        /// <summary>
        /// Поиск блока в Базе данных
        /// </summary>
        /// <param name="blkId">Идентификатор блока</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="blockName">Имя блока</param>
        /// <returns>Код результата</returns>
        ErrCode GetBlock(out ObjectId blkId, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string fileName, [MarshalAsPrisarixString(NativeStringType.Std_String2_Utf8)][Ref] string blockName);
    }
}
