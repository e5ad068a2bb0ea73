using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Внешний интерфейс объекта классовой системы полностью удовлетворяющий требованиям DMB v2.1 F
    /// </summary>
    [NativeAPI]
    public interface IAcadWoWrapDrive
    {
        /// <summary>
        /// Предварительно инициализировать объект
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        /// <returns>Код ошибки</returns>
        ErrCode WrapWorkWith(GlobalId id);

        /// <summary>
        /// Создать объект D
        /// </summary>
        /// <param name="woType">Класс распределенного объекта D</param>
        /// <param name="woClassType">Имя класса D</param>
        /// <param name="depId">Идентификатор подразделения D</param>
        /// <param name="viewId">Идентификатор визуального прототипа D</param>
        /// <param name="ownerId">Идентификатор владельца D</param>
        /// <returns>Код ошибки</returns>
        ErrCode CreateWo(WiseObjectType woType,
            ClassType woClassType,
            int depId,
            ObjectId viewId,
            ObjectId ownerId);

        /// <summary>
        /// Удалить класс D
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode DeleteWo();

        /// <summary>
        /// Нарисуем класс D
        /// </summary>
        /// <param name="id">Идентификатор визуального прототипа класса</param>
        /// <returns>Код ошибки</returns>
        ErrCode DrawWo(ObjectId id);

        /// <summary>
        /// Deletes the class identified by woId instead of the one bound through WrapWorkWith or
        /// Open. Returns an error code rather than throwing, so the caller must check it.
        /// </summary>
        ErrCode DeleteWoById(ObjectId woId);

        /// <summary>
        /// Открыть объект D
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode Open();
        /// <summary>
        /// Opens the object with the given AutoCAD identifier. The parameterless Open works on the
        /// object already bound by WrapWorkWith. Every successful open should be paired with Close.
        /// </summary>
        ErrCode Open(ObjectId id);
        /// <summary>
        /// Closes the object opened by either Open overload. Other interfaces taken from this
        /// wrapper should be used only between Open and Close.
        /// </summary>
        ErrCode Close();

        /// <summary>
        /// Получить новый идентификатор
        /// </summary>
        GlobalId WrapGetObjId();

        /// <summary>
        /// Старый идентификатор
        /// </summary>
        ObjectId WrapGetOldId();

        /// <summary>
        /// Получить интерфейс dw1 класса F
        /// </summary>
        IWoDrive GetWoDrive();

        /// <summary>
        /// Получить интерфейс w1 класса F
        /// </summary>
        IDoDrive GetDoDrive();

        /// <summary>
        /// Получить интерфейс класса для работы со связями F
        /// </summary>
        IWoConnection GetWoLinks();

        /// <summary>
        /// Получить интерфейс класса для работы с сечениями F
        /// </summary>
        IWoConnector GetWoConnector();

        /// <summary>
        /// Получить базовый интерфейс для работы с элементом F
        /// </summary>
        IWoElement GetWoElement();

        /// <summary>
        /// Получить интерфейс для работы с узлами D
        /// </summary>
        /// <returns> Интерфейс для работы с узлом</returns>
        IWoNode GetWoNode();

        /// <summary>
        /// Получить интерфейс для работы с линиями D
        /// </summary>
        /// <returns> Интерфейс для работы с линией</returns>
        IWoTrunk GetWoTrunk();

        /// <summary>
        /// Получить интерфейс агрегации
        /// </summary>
        IWoComplex GetWoComplex();

        /// <summary>
        /// Получить интерфейс работы с номерной таблицей
        /// </summary>
        IWoCircleNumber GetWoCircleText();

        /// <summary>
        /// Получить интерфейс работы с текстом
        /// </summary>
        IWoTextElement GetWoTextElement();

        /// <summary>
        /// Returns the interface for working with a region element. It sits with the other
        /// Get*Element accessors and follows the same rule: ask for it only after the object is
        /// initialized and opened.
        /// </summary>
        IWoRegionElement GetWoRegionElement();

        /// <summary>
        /// Получить интерфейс работы с таблицей текста
        /// </summary>
        IWoTable GetWoTextTable();

        /// <summary>
        /// Получить интерфейс работы с контуром
        /// </summary>
        IWoContour GetWoContour();

        /// <summary>
        /// Получить интерфейс работы с текстовой выноской
        /// </summary>
        IWoTextNote GetWoTextNote();

        /// <summary>
        /// Получить интерфейс работы с атрибутами
        /// </summary>
        IWoAttribute GetWoAttribute();

        /// <summary>
        /// Получиь интерфейс работы с матрицами точек
        /// </summary>
        IWoDotField GetWoDotField();

        /// <summary>
        /// Получить интерфейс работы с объектом в блоке F
        /// </summary>
        IWoBlockObject GetWoBlockObject();

        /// <summary>
        /// Установить БД F
        /// </summary>
        void SetDb();

        /// <summary>
        /// Удалить БД F
        /// </summary>
        void RemDb();
    }
}
