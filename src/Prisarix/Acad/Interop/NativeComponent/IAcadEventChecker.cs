using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Binds native event checking for connections, copying and moving. Several entries here have
    /// no Type = MANAGED in their Function attribute, so they are declared differently from the
    /// rest and that difference has to be kept when editing them.
    /// </summary>
    [NativeComponent]
    public interface IAcadEventChecker : IWlAppModuleComponent
    {
        /// <summary>
        /// Если устройство захвата перестает работать, то вставленные объекты выделиться не могут.
        /// Это нужно для торможения перед проверкой событий
        /// </summary>
        [Function(Name = "_BeginQState", Type = FunctionType.MANAGED)]
        ErrCode BeginQState();
        /// <summary>
        /// Метод проверки системы на наличии инициирующих событий
        /// </summary>
        [Function(Name = "CheckEvents", Type = FunctionType.MANAGED)]
        ErrCode CheckEvents();
        /// <summary>
        /// Вызывается после стандартного окончания работы команды
        /// </summary>
        [Function(Name = "CommandEnded", Type = FunctionType.MANAGED)]
        ErrCode CommandEnded();
        /// <summary>
        /// Записать признак отсутствия события копирования
        /// </summary>
        [Function(Name = "ClearCopyEvent")]
        ErrCode ClearCopyEvent();

        /// <summary>
        /// Clears the native event collector used during dragging; declared without
        /// FunctionType.MANAGED.
        /// </summary>
        [Function(Name = "ClearEventCollectorOnDrag")]
        ErrCode ClearEventCollectorOnDrag();
        /// <summary>
        /// Clears stored connection event data for piping objects.
        /// </summary>
        [Function(Name = "ClearWoConnectionEventData", Type = FunctionType.MANAGED)]
        ErrCode ClearWoConnectionEventData();
        /// <summary>
        /// Cancels a pending move event; declared without FunctionType.MANAGED.
        /// </summary>
        [Function(Name = "CancelMoveEvent")]
        ErrCode CancelMoveEvent();

        /// <summary>
        /// Registers a sink that receives piping object events; a sink added here is removed
        /// through RemoveEventSink.
        /// </summary>
        [Function(Name = "AppendEventSink")]
        ErrCode AppendEventSink(IWoEventSink woEventSink);

        /// <summary>
        /// Unregisters a sink that was added through AppendEventSink.
        /// </summary>
        [Function(Name = "RemoveEventSink")]
        ErrCode RemoveEventSink(IWoEventSink woEventSink);
        /// <summary>
    /// Проверка попадает ли выделяемый объект в служебную группу с заданным индексом
    /// </summary>
    /// <param name="exObjId">Идентификатор объекта</param>
    /// <param name="gpInd">Индекс группы</param>
        [Function(Name = "IsDirectEnclParent", Type = FunctionType.MANAGED)]
        bool DirectCheckConnect(ObjectId exObjId, int gpInd);

        /// <summary>
        /// Предварительная проверка на возможность соединения
        /// </summary>
        [Function(Name = "IsPreEnclParent", Type = FunctionType.MANAGED)]
        bool PreCheckConnect([Ref] Point3d point, ConnectionType connType);
        /// <summary>
        /// Признак присутствия в списке апертуры объектов с заданным индексом групп
        /// </summary>
        /// <returns>Признак присутствия в списке апертуры объектов с заданным индексом групп</returns>
        [Function(Name = "IsTargedInApertureList", Type = FunctionType.MANAGED)]
        bool IsTargedInApertureList();
        /// <summary>
        /// Метод проверки на факт присоединения
        /// </summary>
        [Function(Name = "IsEnclosing", Type = FunctionType.MANAGED)]
        bool IsConnectionOccured();
        /// <summary>
        /// Метод проверки наличия события копирования
        /// </summary>
        [Function(Name = "IsCopyEvent")]
        bool IsCopyEvent();
        /// <summary>
        /// Блокировать режим циклического прогона команд 
        /// </summary>
            [Function(Name = "Block_Check_Evts", Type = FunctionType.MANAGED)]
        void BlockCheckEvents(bool blockFlag);

        /// <summary>
        /// Sets the silent mode flag read back by IsSilentMode; the setter is bound to
        /// PutSilentMode, not to a Set-named entry.
        /// </summary>
        [Function(Name = "PutSilentMode", Type = FunctionType.MANAGED)]
        void SetSilentMode(bool sMode);


        /// <summary>
        /// Reads the flag written by SetSilentMode.
        /// </summary>
        [Function(Name = "GetSilentMode", Type=FunctionType.MANAGED)]
        bool IsSilentMode();
    }
}
