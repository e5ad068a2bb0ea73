using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Внутренний интерфейс объекта классовой системы
    /// </summary>
    [NativeAPI]
    public interface IDoDrive
    {
        /// <summary>
        /// Получить AutoCAD интерфейс класса F
        /// </summary>
        /// <returns>Объект AutoCAD</returns>
        CadCppObjectPtr GetCadObject();

        /// <summary>
        /// Инициализировать AutoCAD объекты для класса D
        /// </summary>
        /// <param name="versionId">Ид версии</param>
        bool InitDs(
            [MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string dataName, int versionId);


        /// <summary>
        /// Проинициализирован ли существующий класс D
        /// </summary>
        bool IsInit();

        /// <summary>
        /// Получить имя DS объекта F
        /// </summary>
        /// <param name="name">Имя объекта DS</param>
        void GetDataName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);

        /// <summary>
        /// Получить версию DS объекта F
        /// </summary>
        /// <returns>Версия</returns>
        short GetVersionId();

        /// <summary>
        /// Получить родительский идентификатор F
        /// </summary>
        /// <returns>Идентификатор родителя</returns>
        HandleId GetParentId();

        /// <summary>
        /// Установить идентификатор родителя F
        /// </summary>
        void SetParentId(HandleId parent);

        /// <summary>
        /// Получить идентификаторы твёрдых дочерних объектов D
        /// </summary>
        /// <param name="hardIds">Dwg id</param>
        void GetHardSubDataIds([MarshalAsPrisarixArray(NativeArrayType.Cpp, "CwCenterCore.dll",
            "CreateObjectIdArray", "DeleteObjectIdArray")] out ObjectId[] hardIds);

        /// <summary>
        /// Очистить идентификаторы экземпляра объекта
        /// </summary>
        void ClearObjectReferences([MarshalAsPrisarixArray(NativeArrayType.Cpp, "CwCenterCore.dll",
            "CreateObjectIdArray", "DeleteObjectIdArray")] [Ref] ObjectId[] translationIds);

        /// <summary>
        /// Была ли изменена AutoCAD объекте для класса D
        /// </summary>
        bool IsModified();

        /// <summary>
        /// Сбрасывает флаг изменения в объекте AutoCAD
        /// </summary>
        void ReleaseModified();

        /// <summary>
        /// Конвертировать из другого объекта F
        /// </summary>
        /// <param name="doDrive">Источник конвертации F</param>
        /// <returns>Успешность конвертации типа</returns>
        bool ConvertFrom(IDoDrive doDrive);


        /// <summary>
        /// Копирует структуру класса (return = ok).
        /// </summary>
        /// <param name="pDo">DO источник для копирования, указатель на интерфейс до источника.</param>
        /// <param name="isDeepClone">Копируются ли глубоко дочерние объекты? </param>
        /// <returns>Успешность конвертации типа или нет</returns>
        bool CopyStruct(IDoDrive pDo, bool isDeepClone);

        /// <summary>
        /// Получить указатель на данные AutoCAD F
        /// </summary>
        /// <returns>Указатель на данные AutoCAD</returns>
        nint GetDsData();
    }
}
