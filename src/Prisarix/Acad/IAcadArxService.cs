/*
 * Contract for host CAD calls: conversions among ObjectId, GlobalId and HandleId, console output,
 * reading a number, zooming, a model-space check and silent mode.
 */
namespace Prisarix.Acad;

public interface IAcadArxService
{
    bool IsCadLoaded { get; }
    ObjectId getObjectIdByGlobalId(GlobalId id);
    ObjectId getObjectIdByHandleId(HandleId id);
    HandleId getGlobalIdByObjectId(ObjectId id);

    void acadConsoleWrite(string message);
    double acadGetDouble(string message);
    void zoomAll();
    bool isModalSpaceOfCurrentDoc();
    /// <summary>
    /// Включить/Отклюить режим "Тишины" в Autocad
    /// </summary>
    void setSilentMode(bool sMode);
}
