using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Внешний интерфейс объекта классовой системы полностью удовлетворяющий требованиям COM
    /// </summary>
    [NativeAPI]
    public interface IAcadDoWrapDrive
    {
        /// <summary>
        /// Предварительно инициализировать объект
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        /// <returns> Код ошибки</returns>
        ErrCode WrapWorkWith(GlobalId id);

        /// <summary>
        /// Предварительно инициализировать объект  F
        /// </summary>
        /// <param name="doName">Имя do объекта</param>
        /// <param name="depName">Имя dep объекта</param>
        /// <returns> Код ошибки</returns>
        ErrCode WrapWorkWith([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string doName,
            [MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string depName);

        /// <summary>
        /// Получить новый идентификатор
        /// </summary>
        GlobalId WrapGetObjId();

        /// <summary>
        /// Старый идентификатор
        /// </summary>
        ObjectId WrapGetOldId();

        /// <summary>
        /// Создать объект D
        /// </summary>
        /// <param name="typeName">Имя do типа</param>
        /// <param name="doName">Имя do объекта</param>
        /// <param name="depName">Имя dep объекта</param>
        /// <returns>Код ошибки</returns>
        ErrCode CreateDo([MarshalAsPrisarixString(NativeStringType.Wchar)] string typeName,
            [MarshalAsPrisarixString(NativeStringType.Wchar)] string doName,
            [MarshalAsPrisarixString(NativeStringType.Wchar)] string depName);

        /// <summary>
        /// Удалить класс D
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode DeleteDo();

        /// <summary>
        /// Удалить класс D по идентификатору
        /// </summary>
        /// <param name="woId">Идентификатор класса</param>
        /// <returns>Код ошибки</returns>
        ErrCode DeleteDoById(ObjectId woId);

        /// <summary>
        /// Открыть объект D
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode Open();

        /// <summary>
        /// Открыть объект F
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        /// <returns>Код ошибки</returns>
        ErrCode Open(ObjectId id);

        /// <summary>
        /// Закрыть объект D
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode Close();

        /// <summary>
        /// Получить ObjectID объекта F
        /// </summary>
        ObjectId GetId();


        /// <summary>
        /// Получить интерфейс w1 класса F
        /// </summary>
        IDoDrive GetDoDrive();

        /// <summary>
        /// Установить БД Autocad F
        /// </summary>
        void SetDb();

        /// <summary>
        /// Удалить БД Autocad F
        /// </summary>
        void RemDb();
    }
}
