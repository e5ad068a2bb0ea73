/*
 * Contract for adding, checking and removing entries looked up by name.
 */
namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

using Prisarix.Utils;

internal interface IAddNewItem
{
    void AddNewPair(string name);

    bool CheckNewFileValue(string name);

    void RemovePair(string name);
}
