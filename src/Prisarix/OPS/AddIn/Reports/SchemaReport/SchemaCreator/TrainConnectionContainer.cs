/*
 * Collects master-to-slave device connections in a train and lays out the horizontal threads that
 * carry them between trains. AddSameRowConnection finds the two schema objects through the slot's
 * master link. CalcConnections counts the threads needed across each gap between adjacent train
 * indexes and gives each cross-train connection a thread that is free across all the gaps it
 * spans. It then builds the paths at one shared Y, and RecalcCoords later moves them to a base
 * point.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class TrainConnectionContainer
{
    /// <summary>
    /// Spacing between threads, a third of the train config's Ws; each AddSameRowConnection call
    /// sets it from its own train.
    /// </summary>
    private double _threadDistance;
    /// <summary>
    /// Highest train index seen, set by GetHorizontalThreadsCount and used as the row count of the
    /// thread matrix.
    /// </summary>
    private int _maxTrainIndex;

    public List<TrainRowConnectionData> SameRowConnection { get; } = [];

    public void AddSameRowConnection(IOpsSlotSocket slaveSlot, A6TrainRect train)
    {
        Guard.ThrowIf.Argument.IsNull(train, nameof(train));
        Guard.ThrowIf.Argument.IsNull(slaveSlot, nameof(slaveSlot));

        _threadDistance = train.Config.Ws / 3;
        IAcadObject locSlaveDevice = slaveSlot.GetParent<IOpsDevice>();
        if (locSlaveDevice == null)
            return;
        
        if (((IAcadMasterSlaveObject)slaveSlot).Master is not IOpsSlotSocket locMasterSlot)
            return;
        
        IAcadObject locMasterDevice = locMasterSlot.GetParent<IOpsDevice>();
        if (locMasterDevice == null)
            return;

        // The master device is matched in the train's main object list and the slave in its
        // sub-train list, both by AcId. When either is missing, no connection is recorded.
        SchemaObject masterObject = null;
        foreach (SchemaObject schemaObject in train.ObjectList)
        {
            if (schemaObject.Device == null)
                continue;

            if (schemaObject.Device.AcId != locMasterDevice.AcId)
                continue;
            
            masterObject = schemaObject;
            break;
        }

        SchemaObject slaveObject = null;
        foreach (SchemaObject schemaObject in train.SubTrainObjectList)
        {
            if (schemaObject.Device?.AcId != locSlaveDevice.AcId)
                continue;

            slaveObject = schemaObject;
            break;
        }

        if (masterObject == null || slaveObject == null)
            return;

        SameRowConnection.Add(new TrainRowConnectionData(locMasterSlot, masterObject, slaveObject));
    }

    public void CalcConnections()
    {
        // This call must come first, because it also sets _maxTrainIndex, which sizes the matrix
        // below.
        var locThreadsNumber = GetHorizontalThreadsCount(SameRowConnection);
        if (locThreadsNumber == 0) 
            return;
        
        // Cell [g, t] becomes 1 once thread t is taken across the gap between train g and train g
        // + 1.
        var locMatr = new int[_maxTrainIndex, locThreadsNumber];
        var locPathRowY = 0d;
        foreach (TrainRowConnectionData threadsInfo in SameRowConnection)
        {
            SchemaObject masterObject = threadsInfo.MasterObject;
            SchemaObject slaveObject = threadsInfo.SlaveObject;
            // The first connection whose master-slave midpoint Y is not zero fixes the shared row
            // Y for all paths; zero here stands for unset.
            if (locPathRowY.EqualsWithEpsilon(0))
                locPathRowY = (masterObject.Coord.Y + slaveObject.Coord.Y) / 2;

            // Connections within one train, and those with no thread free over all the gaps they
            // cross, keep their RowIndex unchanged.
            if (!(masterObject.TrainIndex != slaveObject.TrainIndex &&
                  FindFreeIndex(locMatr, masterObject.TrainIndex, slaveObject.TrainIndex,
                      out int threadNumber)))
                continue;

            threadsInfo.RowIndex = threadNumber;
        }

        if (locPathRowY.EqualsWithEpsilon(0))
            return;

        var locLeftTrainOut = new Dictionary<int, int>();
        var locRightTrainOut = new Dictionary<int, int>();
        // The same two dictionaries are passed to every InitPath call.
        foreach (TrainRowConnectionData threadsInfo in SameRowConnection)
        {
            threadsInfo.InitPath(locLeftTrainOut, locRightTrainOut, _threadDistance, locPathRowY, locThreadsNumber);
        }
    }

    /// <summary>
    /// Returns the highest number of cross-train connections over any one gap. Connections from
    /// train 0 to 2 and from 1 to 3 use gaps 0, 1 and 1, 2, so gap 1 carries two and the result is
    /// 2.
    /// </summary>
    private int GetHorizontalThreadsCount(List<TrainRowConnectionData> deviceSlaveObjects)
    {
        _maxTrainIndex = 0;
        var locSubTrainThreadsUsed = new Dictionary<int, int>();
        foreach (TrainRowConnectionData threadsInfo in deviceSlaveObjects)
        {
            SchemaObject masterObject = threadsInfo.MasterObject;
            SchemaObject slaveObject = threadsInfo.SlaveObject;
            _maxTrainIndex = Math.Max(masterObject.TrainIndex, _maxTrainIndex);
            _maxTrainIndex = Math.Max(slaveObject.TrainIndex, _maxTrainIndex);
            if (masterObject.TrainIndex == slaveObject.TrainIndex)
                continue;

            int shift = masterObject.TrainIndex < slaveObject.TrainIndex ? 1 : -1;
            int i0 = masterObject.TrainIndex;
            int i1 = slaveObject.TrainIndex;
            int index = i0;
            // Gap indexes run from the lower train index up to one below the higher, in either
            // direction: going from 3 down to 1 counts gaps 2 and 1.
            while (index != i1)
            {
                if (shift == -1)
                    index += shift;

                locSubTrainThreadsUsed.TryAdd(index, 0);
                locSubTrainThreadsUsed[index]++;
                if (shift == 1)
                    index += shift;
            }
        }

        var locResult = 0;
        foreach (int threadsCount in locSubTrainThreadsUsed.Values)
            locResult = Math.Max(threadsCount, locResult);

        return locResult;
    }

    /// <summary>
    /// Picks the lowest thread, from the highest first-free one over the gaps crossed, that is free
    /// on all of them, then marks it taken on all of them; fails if there is none.
    /// </summary>
    private static bool FindFreeIndex(int[,] arr, int startIndex, int endIndex, out int threadNumber)
    {
        threadNumber = 0;
        int shift = startIndex < endIndex ? 1 : -1;
        var i = startIndex;
        int locMaximumRowNumber = int.MinValue;
        while (i != endIndex)
        {
            if (shift == -1)
                i += shift;

            var locRowIndex = int.MaxValue;
            for (var j = 0; j < arr.GetLength(1); j++)
            {
                if (arr[i, j] == 1)
                    continue;

                locRowIndex = j;
                break;
            }

            if (locRowIndex == int.MaxValue)
                return false;

            locMaximumRowNumber = Math.Max(locRowIndex, locMaximumRowNumber);
            if (shift == 1) 
                i += shift;
        }

        // This is reached only when start and end are equal, so no gap is crossed.
        if (locMaximumRowNumber == int.MinValue) 
            return false;

        // Example: across gaps 0 and 1, where gap 0 has thread 0 taken and gap 1 has none, the
        // first free threads are 1 and 0. The search therefore starts at thread 1 and takes it if
        // it is free on both gaps.
        while (locMaximumRowNumber < arr.GetLength(1) &&
               !IsThreadFree(arr, startIndex, endIndex, locMaximumRowNumber))
            locMaximumRowNumber++;

        if (locMaximumRowNumber >= arr.GetLength(1))
            return false;

        i = startIndex;
        while (i != endIndex)
        {
            if (shift == -1)
                i += shift;
            
            arr[i, locMaximumRowNumber] = 1;
            if (shift == 1)
                i += shift;
        }

        threadNumber = locMaximumRowNumber;
        return true;
    }

    /// <summary>
    /// Checks the gaps from the lower index up to one below the higher, the same gaps that
    /// FindFreeIndex marks.
    /// </summary>
    internal static bool IsThreadFree(int[,] arr, int startIndex, int endIndex, int thread)
    {
        for (int g = Math.Min(startIndex, endIndex); g < Math.Max(startIndex, endIndex); g++)
        {
            if (arr[g, thread] == 1)
                return false;
        }

        return true;
    }

    public void RecalcCoords(Point3d point)
    {
        foreach (TrainRowConnectionData locS in SameRowConnection)
            locS.RecalcCoords(point);
    }
}
