using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Impl.OpsLinkSystem;

/// <summary>
/// Класс для сравнения слот-сокетов по параметру номера поезда
/// </summary>
public sealed class OpsSlotSocketComparerByTrainNumber : IComparer<IOpsSlotSocket>
{
    /// <summary>
    /// Сравнить слот-сокеты по номеру поезда
    /// </summary>
    /// <param name="x">ссылка на первый объект типа <see cref="OpsSlotSocket"/></param>
    /// <param name="y">ссылка на второй объект типа <see cref="OpsSlotSocket"/></param>
    /// <returns>0 - если хотя бы один из сокетов null, <see cref="IComparable.CompareTo"/> - иначе </returns>
    public int Compare(IOpsSlotSocket x, IOpsSlotSocket y)
    {
        // Null on either side counts as equal, so nulls do not throw and keep no defined place in
        // a sorted list.
        if (x == null || y == null) return 0;
        // Ascending order by TrainNumber, e.g. sockets with 3 and 1 sort as 1, 3.
        return x.TrainNumber.CompareTo(y.TrainNumber);
    }
}
