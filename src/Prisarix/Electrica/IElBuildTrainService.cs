namespace Prisarix.Electrica;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.SCS;

/// <summary>
/// Builds and tears down a train of chained devices, starting at the head device.
/// </summary>
public interface IElBuildTrainService
{
    void ShowOwner();

    /// <summary>
    /// Удаляет состав для головного устройства.
    /// </summary>
    void DestroyTrain();

    /// <param name="trainObject">Устройство составной цепи.</param>
    IScsCableOut HeadOut(IAcadObject trainObject);

    /// <summary>
    /// Highlights the consumers reached from the given object.
    /// </summary>
    void HighLightConsumers(IAcadObject acadObj, ConnectHighlightInfo highLighInfo);

    /// <summary>
    /// Строит состав от головного объекта.
    /// </summary>
    void BuildTrain();

    /// <summary>
    /// Builds the train starting from the last device rather than the head.
    /// </summary>
    void BuildTrainFromLast();

    IAcadObject GetLastOut();
}
