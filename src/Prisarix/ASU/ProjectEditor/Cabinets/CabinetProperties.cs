using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.ProjectEditor.Arrangement;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Reflection;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     The properties of the cabinet's properties editor: the standing the cabinet
///     holds, the size of its plate, and how its units are numbered.
/// </summary>
public sealed class CabinetProperties : ICatalogDevicePicker
{
    private readonly CabinetContents _contents;
    private readonly AsuProjectModel _model;
    private readonly ICabinetDialogs _dialogs;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CabinetProperties"/> class.
    /// </summary>
    /// <param name="contents">The cabinet contents.</param>
    /// <param name="model">The project model.</param>
    /// <param name="dialogs">Dialogs used to refuse names.</param>
    public CabinetProperties(CabinetContents contents, AsuProjectModel model, ICabinetDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(contents);
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(dialogs);
        _contents = contents;
        _model = model;
        _dialogs = dialogs;
    }

    [PropertyOrder(0)]
    [Property(Text = AsuDbLocalizationDictionary.Позиция)]
    public string Position
    {
        get => _contents.Cabinet.Position;

        set
        {
            Guard.ThrowIf.Argument.IsNull(value);

            // A position that matches the black-box name is refused without trying SetPosition.
            // Any other position goes through SetPosition, and if that returns false the same
            // warning is shown.
            if (BlackBoxName.Matches(value) || !_model.Cabinets.SetPosition(_contents.Cabinet, value))
            {
                _dialogs.WarnNameRefused(value, AsuProjectEditorLocalizationDictionary.ПозицияШкафаЗанята);
            }
        }
    }

    [PropertyOrder(1)]
    [Property(
        Text = AsuDbLocalizationDictionary.Устройство,
        TypeConverter = typeof(CabinetElementConverter))]
    public string Element
    {
        // The getter assumes the contents always have an element; a null element would be passed
        // straight to ElementTitle.
        get => CabinetNames.ElementTitle(_model, _contents.Element!);

        set
        {
            Guard.ThrowIf.Argument.IsNull(value);

            // A cabinet stands in one element only, so it moves to the element
            // the title names.
            DbAsuSystemElement? match = _model.Systems.ElementsInOrder
                .FirstOrDefault(element => string.Equals(CabinetNames.ElementTitle(_model, element), value, StringComparison.Ordinal));

            // A title that matches no element is ignored silently, and the cabinet stays where it
            // is.
            if (match is not null) _model.Cabinets.Move(_contents.Cabinet, match);
        }
    }

    /// <summary>
    ///     The titles of every element the model names, in model order.
    /// </summary>
    internal ImmutableArray<string> ElementChoices =>
        [.. _model.Systems.ElementsInOrder.Select(element => CabinetNames.ElementTitle(_model, element))];

    [PropertyOrder(2)]
    [Property(Text = AsuDbLocalizationDictionary.Устройства, ReadOnly = true)]
    public string Controllers => _contents.ControllersSummary();

    [PropertyOrder(3)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Подключений, ReadOnly = true)]
    public int ConnectionCount => _contents.Signals.Length;

    [PropertyOrder(4)]
    [Property(
        Text = AsuDbLocalizationDictionary.Корпус,
        EditorType = typeof(CatalogDeviceEditor),
        TypeConverter = typeof(EnclosureConverter))]
    public IDbObject? Enclosure
    {
        get => Arrangement.Cabinet.Enclosure;

        set
        {
            // Any value other than the two shell types is ignored, including null, so the
            // enclosure can never be cleared through this setter.
            if (value is DbOpsShell or DbScsShellDistr)
            {
                _model.Arrangements.SetEnclosure(_contents.Cabinet, value);
            }
        }
    }

    [PropertyOrder(5)]
    [Property(Text = AsuDbLocalizationDictionary.ШиринаПлаты)]
    [DynamicPropertyFilter(typeof(PlateShown))]
    public double PlateWidth
    {
        get => Arrangement.On(AsuPlacementSurface.Front).Size.Width;
        // Each dimension setter reads the other dimension from the front surface, so changing one
        // keeps the current value of the other.
        set => SetPlate(value, Arrangement.On(AsuPlacementSurface.Front).Size.Height);
    }

    [PropertyOrder(6)]
    [Property(Text = AsuDbLocalizationDictionary.ВысотаПлаты)]
    [DynamicPropertyFilter(typeof(PlateShown))]
    public double PlateHeight
    {
        get => Arrangement.On(AsuPlacementSurface.Front).Size.Height;
        set => SetPlate(Arrangement.On(AsuPlacementSurface.Front).Size.Width, value);
    }

    [PropertyOrder(7)]
    [Property(Text = AsuDbLocalizationDictionary.НумерацияЮнитов)]
    [DynamicPropertyFilter(typeof(RackShown))]
    public AsuUnitNumbering UnitNumbering
    {
        get => _contents.Cabinet.UnitNumbering;
        set => _model.Arrangements.SetUnitNumbering(_contents.Cabinet, value);
    }

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.ВСостав)]
    public bool InSpecification
    {
        // The grid shows being included in the specification, which is the inverse of the stored
        // exclusion flag.
        get => !_contents.Cabinet.ExcludedFromSpecification;
        set => _model.Cabinets.SetInSpecification(_contents.Cabinet, value);
    }

    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.РазметитьПоМаске)]
    public bool IsMarkedByMask
    {
        get => _contents.Cabinet.IsByMask();
        set => _model.Cabinets.SetMarkedByMask(_contents.Cabinet, value);
    }

    /// <summary>
    ///     The arrangement of the cabinet.
    /// </summary>
    private CabinetArrangement Arrangement => _model.Arrangements.Of(_contents.Cabinet);

    /// <summary>
    ///     Lets a device be picked for the enclosure: a cabinet drawn from any device.
    /// </summary>
    public IDbObject? PickDevice() => _dialogs.PickEnclosure(Enclosure);

    /// <summary>
    ///     Resizes the plate, warning when the size is out of bounds rather than
    ///     failing silently.
    /// </summary>
    private void SetPlate(double width, double height)
    {
        if (!_model.Arrangements.SetPlateSize(_contents.Cabinet, width, height))
        {
            // The warning text is filled with 10000 as the size limit. Note that this number is
            // not read from SetPlateSize.
            _dialogs.ShowWarning(string.Format(AsuProjectEditorLocalizationDictionary.РазмерВнеПределов_0.GetLocalizedString(), 10000d));
        }
    }

    /// <summary>
    ///     Shows the plate size for a cabinet; a rack has no plate.
    /// </summary>
    public sealed class PlateShown : IFilterPropertyProvider
    {
        private readonly CabinetProperties _properties;

        public PlateShown(CabinetProperties properties)
        {
            Guard.ThrowIf.Argument.IsNull(properties);
            _properties = properties;
        }

        /// <summary>
        /// PlateShown and RackShown are exact opposites, so a cabinet shows either the plate size
        /// or the unit numbering, never both.
        /// </summary>
        public bool Visible => !_properties._contents.Cabinet.IsRack;
    }

    /// <summary>
    ///     Shows the unit numbering for a rack.
    /// </summary>
    public sealed class RackShown : IFilterPropertyProvider
    {
        private readonly CabinetProperties _properties;

        public RackShown(CabinetProperties properties)
        {
            Guard.ThrowIf.Argument.IsNull(properties);
            _properties = properties;
        }

        public bool Visible => _properties._contents.Cabinet.IsRack;
    }
}
