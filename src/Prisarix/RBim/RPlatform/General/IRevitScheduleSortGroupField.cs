/*
 * Sort-and-group entry whose header and blank-line display can each be toggled.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitScheduleSortGroupField
    {
        bool ShowHeader { get; set; }

        bool ShowBlankLine { get; set; }
    }
}
