/*
 * Captures the marking values for one cable record of a group port as an immutable object. The
 * From values describe the port's own parent panel, its owning shell, and that shell's room and
 * building. The To values describe the same things for the port's master. Each property carries a
 * Markable attribute with a localized key. Any value that cannot be resolved becomes "-", so no
 * property ends up null. The constructor is private, so GetMaskData is the way to build one.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.SCS;
using System.Linq;

namespace Prisarix.ObjectLib.SCS.Ports;

public sealed class ScsGroupCordsMask
{
    /// <summary>
    /// Placeholder used whenever an object is missing, is not of the expected type, or lacks the
    /// requested value.
    /// </summary>
    private const string DefaultValue = "-";

    /// <summary>
    /// Parameters list all the To values first, then the From values in a different order from the
    /// properties. Callers must match this order exactly, because every argument is a string and a
    /// swap still compiles.
    /// </summary>
    private ScsGroupCordsMask(
        string shellNameTo, 
        string shellNumberTo, 
        string roomNumberTo,
        string buildingNumberTo,
        string panelIndexTo, 
        string panelNameTo, 
        string panelIndexFrom, 
        string panelNameFrom, 
        string shellNumberFrom, 
        string shellNameFrom, 
        string roomNumberFrom,
        string buildingNumberFrom,
        string usingCordMark, 
        string cableNumber)
    {
        // All fourteen strings are checked for null before any property is set. The helpers below
        // never return null, so this only matters for the two values taken from the cable record.
        Guard.ThrowIf.Argument.IsNull(panelNameTo, nameof(panelNameTo));
        Guard.ThrowIf.Argument.IsNull(panelIndexTo, nameof(panelIndexTo));
        Guard.ThrowIf.Argument.IsNull(cableNumber, nameof(cableNumber));
        Guard.ThrowIf.Argument.IsNull(usingCordMark, nameof(usingCordMark));
        Guard.ThrowIf.Argument.IsNull(buildingNumberFrom, nameof(buildingNumberFrom));
        Guard.ThrowIf.Argument.IsNull(roomNumberFrom, nameof(roomNumberFrom));
        Guard.ThrowIf.Argument.IsNull(shellNameFrom, nameof(shellNameFrom));
        Guard.ThrowIf.Argument.IsNull(shellNumberFrom, nameof(shellNumberFrom));
        Guard.ThrowIf.Argument.IsNull(panelNameFrom, nameof(panelNameFrom));
        Guard.ThrowIf.Argument.IsNull(panelIndexFrom, nameof(panelIndexFrom));
        Guard.ThrowIf.Argument.IsNull(buildingNumberTo, nameof(buildingNumberTo));
        Guard.ThrowIf.Argument.IsNull(roomNumberTo, nameof(roomNumberTo));
        Guard.ThrowIf.Argument.IsNull(shellNumberTo, nameof(shellNumberTo));
        Guard.ThrowIf.Argument.IsNull(shellNameTo, nameof(shellNameTo));

        ShellNameTo = shellNameTo;
        ShellNumberTo = shellNumberTo;
        RoomNumberTo = roomNumberTo;
        BuildingNumberTo = buildingNumberTo;
        PanelIndexTo = panelIndexTo;
        PanelNameTo = panelNameTo;
        PanelIndexFrom = panelIndexFrom;
        PanelNameFrom = panelNameFrom;
        ShellNumberFrom = shellNumberFrom;
        ShellNameFrom = shellNameFrom;
        RoomNumberFrom = roomNumberFrom;
        BuildingNumberFrom = buildingNumberFrom;
        CableNumber = cableNumber;
        UsingCordMark = usingCordMark;
    }


    /// <summary>
    /// Holds the record's CabelNumber converted to text, so a cable numbered 7 reads "7".
    /// </summary>
    [Markable(WireCommonLocalizationDictionary.CableNumber)]
    public string CableNumber { get; }

    [Markable(WireCommonLocalizationDictionary.UsingCordMark)]
    public string UsingCordMark { get; }


    [Markable(ObjectLibScsLocalizationDictionary.PanelIndexFrom)]
    public string PanelIndexFrom { get; }

    [Markable(ObjectLibScsLocalizationDictionary.PanelNameFrom)]
    public string PanelNameFrom { get; }

    [Markable(ObjectLibScsLocalizationDictionary.ShellNameFrom)]
    public string ShellNameFrom { get; }

    [Markable(ObjectLibScsLocalizationDictionary.ShellNumberFrom)]
    public string ShellNumberFrom { get; }

    [Markable(ObjectLibScsLocalizationDictionary.RoomNumberFrom)]
    public string RoomNumberFrom { get; }

    [Markable(ObjectLibScsLocalizationDictionary.BuildingIndexFrom)]
    public string BuildingNumberFrom { get;  }

    [Markable(ObjectLibScsLocalizationDictionary.PanelIndexTo)]
    public string PanelIndexTo { get; }

    [Markable(ObjectLibScsLocalizationDictionary.PanelNameTo)]
    public string PanelNameTo { get; }

    [Markable(ObjectLibScsLocalizationDictionary.ShellNameTo)]
    public string ShellNameTo { get; }

    [Markable(ObjectLibScsLocalizationDictionary.ShellNumberTo)]
    public string ShellNumberTo { get; }

    [Markable(ObjectLibScsLocalizationDictionary.ShellsRoomNumber)]
    public string RoomNumberTo { get; }

    [Markable(ObjectLibScsLocalizationDictionary.BuildingNumberTo)]
    public string BuildingNumberTo { get; }

    /// <summary>
    /// Gives "-" when the object is null, is not an ScsPanel, or has a null PanelMarking.
    /// </summary>
    private static string GetPanelName(IAcadObject acadObject)
    {
        return (acadObject as ScsPanel)?.PanelMarking ?? DefaultValue;
    }

    private static string GetPanelIndex(IAcadObject acadObject)
    {
        // The null-conditional makes the index nullable, so a missing panel or a missing index
        // both give "-", while an index of 3 becomes "3".
        var value = (acadObject as ScsPanel)?.PanelIndex;

        return value?.ToString() ?? DefaultValue;
    }


    /// <summary>
    /// Same fallback rules as the panel helpers, applied to IScsShell.
    /// </summary>
    private static string GetShellName(IAcadObject acadObject)
    {
        return (acadObject as IScsShell)?.Label ?? DefaultValue;
    }

    private static string GetShellIndex(IAcadObject acadObject)
    {
        var value = (acadObject as IScsShell)?.ShellIndex;

        return value?.ToString() ?? DefaultValue;
    }

    /// <summary>
    /// An empty Number is returned as is; only null becomes "-".
    /// </summary>
    private static string GetRoomNumber(IBuildingModelContour roomContour)
    {
        var value = roomContour?.Number;

        return value ?? DefaultValue;
    }

    /// <summary>
    /// Takes the building from the same room contour used for the room number, so both fall back to
    /// "-" together when there is no room.
    /// </summary>
    private static string GetBuildingIndex(IRoomContour roomContour)
    {
        var value = roomContour?.BuildingIndex;

        return value?.ToString() ?? DefaultValue;
    }

    public static ScsGroupCordsMask GetMaskData(ScsGroupPort scsGroupPort, ScsCabelRecord cabelRecord)
    {
        Guard.ThrowIf.Argument.IsNull(cabelRecord, nameof(cabelRecord));
        Guard.ThrowIf.Argument.IsNull(scsGroupPort, nameof(scsGroupPort));

        var portOwner = scsGroupPort.ParentObject;
        var ownerPanelIndex = GetPanelIndex(portOwner);
        var ownerPanelName = GetPanelName(portOwner);
        var ownerShell = scsGroupPort.MainAcadNodeOwner;
        var ownerShellIndex = GetShellIndex(ownerShell);
        var ownerShellLabel = GetShellName(ownerShell);
        // Only the first IRoomContour in the shell's area contours is used. A null shell makes the
        // whole expression null, which gives "-" for both the room and the building.
        var ownerRoomContour = ownerShell?.AreaContours.OfType<IRoomContour>().FirstOrDefault();
        var ownerRoomNumber = GetRoomNumber(ownerRoomContour);
        var buildingNumberFrom = GetBuildingIndex(ownerRoomContour);


        // An explicit cast: a null master stays null, and then all six To values become "-".
        var masterPortOwner = (IAcadObject)scsGroupPort.Master;
        var masterOwnerPanelIndex = GetPanelIndex(masterPortOwner);
        var masterOwnerPanelLabel = GetPanelName(masterPortOwner);
        var masterOwnerShell = masterPortOwner?.MainAcadNodeOwner;
        var masterOwnerShellIndex = GetShellIndex(masterOwnerShell);
        var masterOwnerShellLabel = GetShellName(masterOwnerShell);
        var masterOwnerRoomContour = masterOwnerShell?.AreaContours.OfType<IRoomContour>().FirstOrDefault();
        var masterOwnerRoomNumber = GetRoomNumber(masterOwnerRoomContour);
        var buildingNumberTo = GetBuildingIndex(masterOwnerRoomContour);

        // Arguments follow the constructor's order, so the master's values fill the "To"
        // properties and values built from the port's own owner fill the "From" properties. Keep
        // both lists in step when editing either.
        return new(
            masterOwnerShellLabel,
            masterOwnerShellIndex, 
            masterOwnerRoomNumber,
            buildingNumberTo,
            masterOwnerPanelIndex,
            masterOwnerPanelLabel,
            ownerPanelIndex, 
            ownerPanelName, 
            ownerShellIndex, 
            ownerShellLabel, 
            ownerRoomNumber,
            buildingNumberFrom, 
            cabelRecord.UsingCordMark, 
            cabelRecord.CabelNumber.ToString());
    }
}
