/*
 * Shows an overvoltage-suppressor record as a fider gadget. It exposes a user-editable circuit
 * connection type that is saved to the database as a primitive, and a count derived from the
 * record's pole count. The visibility of the connection field is controlled by a dynamic property
 * filter type. The hidden IsOvervoltageSuppressor and OvervoltageSuppressor properties expose
 * whether the current record is a suppressor.
 */
using System;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets.PropertyVisible;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Studio.Reflection;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ESN.Db.PanelBoard;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Ограничитель перенапряжения
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElOvervoltageSuppressorGadget : DbObjectProvider, IDbElOvervoltageSuppressorGadget
{
    /// <summary>
    /// True only when DbObject is a DbElOvervoltageSuppressor, and it is hidden from the grid.
    /// </summary>
    [Property(Visible = false)]
    public bool IsOvervoltageSuppressor => OvervoltageSuppressor != null;

    /// <summary>
    /// Null when there is no record or the record is of another type.
    /// </summary>
    [Property(Visible = false)]
    public DbElOvervoltageSuppressor? OvervoltageSuppressor => DbObject as DbElOvervoltageSuppressor;

    /// <summary>
    /// The value is stored by the gadget itself rather than read from the record, and it shows in
    /// the grid only when the referenced filter allows it.
    /// </summary>
    [PropertyOrder(202)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsOvervoltageSuppressor))]
    [Property(Text = ElsLocalizationDictionary.ВключениеВЦепь,
        Category = PlatformLocalizationDictionary.Характеристики)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public ElCircuitConnectionType CircuitConnectionType { get; set; }

    /// <summary>
    /// DbIdType and GetGadgetType both name DbElOvervoltageSuppressor.
    /// </summary>
    public override Type? DbIdType => typeof(DbElOvervoltageSuppressor);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType() => typeof(DbElOvervoltageSuppressor);

    /// <summary>
    /// Кол-во
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.Характеристики, ReadOnly = true)]
    public override int Count
    {
        // A power gadget with a suppressor record derives its count from PoleCount through
        // CalculateCountByPhaseCount, and every other case returns 1.
        get
        {
            if (FiderGadgetType != ElFiderGadgetType.POWER)
            {
                return 1;
            }

            if (DbObject is DbElOvervoltageSuppressor overvoltage)
            {
                return CalculateCountByPhaseCount(overvoltage.PoleCount);
            }

            return 1;
        }
        // The setter is empty, so the count stays derived.
        set
        {
        }
    }
}
