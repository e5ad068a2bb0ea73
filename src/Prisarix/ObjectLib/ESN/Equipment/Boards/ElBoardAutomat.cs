/*
 * Declares IElBoard, whose expand-in-spec flag and purpose are settable, and the two-value purpose
 * enum labelled through EnumAttribute.
 */
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards
{
    public interface IElBoard
    {
        bool ExpandInSpec { get; set;}
        BoardPurposeExpandInSpec PurposeExpandInSpec { get; set; }
    }

    [Prisarix.Reflection.EnumAttribute(new object[]
    {
        BoardPurposeExpandInSpec.FOR_INFORMATION, ElsLocalizationDictionary.PurposeExpandFOR_INFORMATION,
        BoardPurposeExpandInSpec.FOR_ORDER, ElsLocalizationDictionary.PurposeExpandFOR_ORDER
    })]
    public enum BoardPurposeExpandInSpec
    {
        // FOR_INFORMATION is 0, the value an unset purpose holds.
        FOR_INFORMATION = 0,
        FOR_ORDER = 1,
    }
}
