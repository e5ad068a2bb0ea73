using System.Collections.Generic;
using Prisarix.Common.Nets;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

/// <summary>
/// Answers questions about the joints and connected traces of network objects.
/// </summary>
public interface IAcadNetService
{
    /// <summary>
    /// Возвращает основное соединение трассы или врезки
    /// </summary>
    IJointObject GetMainObjectJoint(IAcadObject obj);

    /// <summary>
    /// Returns the traces connected to the given node.
    /// </summary>
    List<IAcadTrace> GetConnectedTraces(IAcadNode nodeObj);

    /// <summary>
    /// Возвращает индекс соединения thisObj, соединенного с той же трассой, что и объект thatObj,
    /// Например, если врезка присоединена первым соединением и вторым соединением соединена
    /// с трассой, то для thisObj=врезка и thatObj=трасса будет возвращено 1, для обратной ситуации вернется 2
    /// </summary>
    int GetThisObjCpIndConnectedToThatObj(IAcadNode thisObj, IAcadNode thatObj);

    /// <summary>
    /// Возвращает основные соединения трассы или врезки со всеми уникальными
    /// объектами, пересдекающимися эти соединения
    /// </summary>
    List<IJointObject> GetMainObjectJoints(IAcadObject obj);
}
