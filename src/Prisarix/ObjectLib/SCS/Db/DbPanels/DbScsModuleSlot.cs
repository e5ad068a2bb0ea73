/*
 * Represents one module mounting slot of a panel as a space item placed by a 3D matrix, with a
 * width, a height, a number and a tooltip. The same matrix is passed to the base as both arguments
 * and is returned by GetSpaceMatrix. The slot's drawing is built from its width and height.
 */
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.SCS.Db.Localization;
using static Prisarix.Platform.Localization.LocalizationManager;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

/// <summary>
/// Слот для установки модуля в панель
/// </summary>
public sealed class DbScsModuleSlot : DbSpaceWrapperItem<SpaceItemMatrix3d>, ITooltipProvider
{
    private readonly string _toolTip;

    #region Конструктор

    public DbScsModuleSlot (SpaceItemMatrix3d unitMatrix, double slotWidth, double slotHeight, int slotNumber) :
        base (unitMatrix, unitMatrix)
    {
        SlotWidth = slotWidth;
        SlotHeight = slotHeight;
        SlotNumber = slotNumber;
        // The tooltip text is localized once here, so it keeps the language that was active at
        // construction.
        _toolTip = CreateToolTipString(slotNumber);
    }

    #endregion

    #region Общедоступные свойства

    private double SlotWidth { get; }
    private double SlotHeight { get; }
    public int SlotNumber { get; }

    public SpaceItemMatrix3d GetSpaceMatrix ()
    {
        return Item;
    }

    #endregion

    #region Члены IDbSpaceItem

    /// <summary>
    /// Each read builds a new provider through GetGraphic, and nothing is cached.
    /// </summary>
    public override IDbGraphicProvider GraphicProvider => DbScsModuleSlotGraphicProvider.GetGraphic (SlotWidth, SlotHeight);

    #endregion

    #region ITooltipProvider member

    public string GetTooltip ()
    {
        return _toolTip;
    }

    #endregion

    #region Приватные методы

    private static string CreateToolTipString (int slotNumber)
    {
        return $"{Localize(ObjectLibScsLocalizationDictionary.Слот)}: {slotNumber}";
    }

    #endregion
}
