using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

/// <summary>
/// Интерфейс связывания объектов.
/// </summary>
public interface IAcadWoLinker
{
    /// <summary>
    /// Создание связи между объектами.
    /// </summary>
    /// <param name="arrWoId">Id объекта начала линии.</param>
    /// <param name="arrInd">Индекс объекта начала линии.</param>
    /// <param name="tarWoId">Id объекта конца линии.</param>
    /// <param name="tarInd">Индекс объекта конца линии.</param>
    ErrCode MakeLink(GlobalId arrWoId, int arrInd, GlobalId tarWoId, int tarInd);

    /// <summary>
    /// Создать врезную связь.
    /// </summary>
    /// <param name="connId">Id объекта соединения.</param>
    /// <param name="pos">Позиция врезания.</param>
    /// <param name="segId">Индекс сегмента.</param>
    /// <param name="arrWoId">Id объекта стрелки.</param>
    /// <param name="arrInd">Индекс стрелки.</param>
    ErrCode MakeIncutLink(GlobalId connId, Point3d pos, int segId, GlobalId arrWoId, int arrInd);

    /// <summary>
    /// Links an object's connection point to a node.
    /// </summary>
    ErrCode LinkToNode(GlobalId nodeId, GlobalId objId, int cpInd = 0);

    /// <summary>
    /// Removes the link of an object's connection point from a node.
    /// </summary>
    ErrCode UnlinkFromNode(GlobalId nodeId, GlobalId objId, int cpInd);

    /// <summary>
    /// Removes all links of an object.
    /// </summary>
    ErrCode UnlinkObject(GlobalId objId);

    /// <summary>
    /// Removes the link at one connection point of an object.
    /// </summary>
    ErrCode UnlinkObjectNode(GlobalId objId, int cpInd);

    /// <summary>
    /// Processes pending link events.
    /// </summary>
    void CheckEvents();

    /// <summary>
    /// Notifies the linker that a command has ended.
    /// </summary>
    void CommandEnded();

    /// <summary>
    /// Контроль доступа.
    /// </summary>
    /// <param name="nodeId">Id объекта доступа.</param>
    void CheckNode(ObjectId nodeId);

    /// <summary>
    /// Контроль доступа для узлов.
    /// </summary>
    /// <param name="nodeIds">Список нодов объектов.</param>
    void CheckNodes(GlobalId[] nodeIds);

    /// <summary>
    /// Switches silent mode on or off.
    /// </summary>
    void SetSilentMode(bool sMode);

    /// <summary>
    /// Reports whether silent mode is on.
    /// </summary>
    bool IsSilentMode();
}
