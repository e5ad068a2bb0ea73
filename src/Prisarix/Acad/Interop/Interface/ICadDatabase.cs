using Prisarix.Acad.Interop.Enum;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Интерфейс доступа к Базе данных AutoCAD
    /// </summary>
    [NativeAPI]
    public interface ICadDatabase : IObject
    {
        /// <summary>
        /// Открыть файл F
        /// </summary>
        /// <param name="name">Имя открываемого файла</param>
        /// <param name="fileType">Тип файла F</param>
        /// <param name="openMode">Режим открытия (только чтение/чтение и запись) F</param>
        ErrCode OpenFile([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string name,
            CadFileType fileType, CadFileOpenMode openMode);

        /// <summary>
        /// Сохранить документ как F
        /// </summary>
        /// <param name="name">Имя сохраняемого файла F</param>
        /// <param name="fileType">Тип файла F</param>
        ErrCode SaveFile([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string name,
            CadFileType fileType);

        /// <summary>
        /// Получить указатель на активную БД  F
        /// </summary>
        nint GetDatabase();

        /// <summary>
        /// Получить Ид AutoCAD объекта 
        /// </summary>
        /// <param name="hId">ИД HwConfig</param>
        int GetAcDbObjectId(HandleId hId);

        /// <summary>
        /// Получить Ид AutoCAD объекта
        /// </summary>
        /// <param name="handle">Handle объекта</param>
        ObjectId GetAcDbObjectId(THandle handle);

        /// <summary>
        /// Получить имя файла F
        /// </summary>
        /// <param name="name">Имя открытого файла F</param>
        void GetFilename([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);
    }
}
