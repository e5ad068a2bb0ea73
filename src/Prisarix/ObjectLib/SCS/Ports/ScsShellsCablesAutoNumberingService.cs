/*
 * Numbers cables across all group ports in a net. Records with IsAutoNumbering set receive the
 * lowest unused positive numbers, in record order. All other records keep their numbers and
 * reserve them. The record list is kept in an instance field and is refilled on every call before
 * numbering.
 */
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.SCS;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.SCS.Ports;

[Component]
public sealed class ScsShellsCablesAutoNumberingService : IScsShellsCablesAutoNumberingService
{
    private readonly List<ScsCabelRecord> _scsCabelRecords = new();

    public void NumberCables(IAcadNet acadNet)
    {
        Guard.ThrowIf.Argument.IsNull(acadNet, nameof(acadNet));

        LoadNet(acadNet);

        NumberCables();
    }

    private void LoadNet(IAcadNet net)
    {
        // Clearing first keeps records from an earlier net out of this run.
        _scsCabelRecords.Clear();

        _scsCabelRecords.AddRange(
            net.Nodes
                .OfType<ScsGroupPort>()
                .SelectMany(port => port.CabRecList));
    }

    private void NumberCables()
    {
        var notNumeredList = new List<ScsCabelRecord>();
        // This set holds every taken number, both manual and newly assigned. A manual number
        // shared by several records is stored once.
        var numberedList = new HashSet<int>();

        foreach (var record in _scsCabelRecords)
        {
            if (record.IsAutoNumbering)
            {
                notNumeredList.Add(record);
            }
            else
            {
                numberedList.Add(record.CabelNumber);
            }
        }

        // Example: manual numbers {1, 3} and three auto records give 2, 4, 5. Starting from 0, 1
        // is taken so 2 is used; 3 is taken so 4 is used; then 5.
        var currentNumber = 0;

        foreach (var record in notNumeredList)
        {
            currentNumber = GetCableNumber(currentNumber, numberedList);
            numberedList.Add(currentNumber);
            record.CabelNumber = currentNumber;
        }
    }

    /// <summary>
    /// The search starts just above the previous number. Every number below it is already taken or
    /// assigned, so no lower free number is skipped. Manual numbers of 0 or less never block
    /// anything.
    /// </summary>
    private static int GetCableNumber(int previousNumber, ICollection<int> usedNumbers)
    {
        var currentNumber = previousNumber + 1;

        while (true)
        {
            if (!usedNumbers.Contains(currentNumber))
            {
                return currentNumber;
            }

            currentNumber++;
        }
    }
}
