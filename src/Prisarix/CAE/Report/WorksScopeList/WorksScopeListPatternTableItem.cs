/*
 * Serializable PatternTableItem subclass with no added members.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.WorksScopeList
{
    [ItemSerializable]
    public class WorksScopeListPatternTableItem : PatternTableItem
    {
    }
}
