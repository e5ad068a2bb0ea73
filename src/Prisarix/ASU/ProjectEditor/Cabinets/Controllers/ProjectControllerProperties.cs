using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Property grid wrapper around a controller device's placement fields.
/// </summary>
public sealed class ProjectControllerProperties : ICatalogDevicePicker
{
	private readonly AsuProjectModel _model;
	private readonly ProjectController _controller;
	private readonly IEditorDialogs _dialogs;

	/// <summary>
	/// Initializes properties of <paramref name="controller"/>.
	/// </summary>
	public ProjectControllerProperties(AsuProjectModel model, ProjectController controller, IEditorDialogs dialogs)
	{
		Guard.ThrowIf.Argument.IsNull(model, nameof(model));
		Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
		Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));

		_model = model;
		_controller = controller;
		_dialogs = dialogs;
	}

	/// <summary>
	/// Position of the device in the cabinet.
	/// </summary>
	[PropertyOrder(1)]
	[Property(Text = PlatformLocalizationDictionary.Position)]
	public string Position
	{
		get => _controller.Row.Position;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));
			// A refused position leaves the device unchanged; the user is warned with the
			// requested value instead.
			if (!_model.CabinetDevices.SetDevicePosition(_controller.Row, value))
				_dialogs.WarnNameRefused(value, AsuProjectEditorLocalizationDictionary.ПозицияЗанята);
		}
	}

	/// <summary>
	/// The device.
	/// </summary>
	[PropertyOrder(2)]
	[Property(Text = PlatformLocalizationDictionary.Name, EditorType = typeof(CatalogDeviceEditor), TypeConverter = typeof(CatalogDeviceConverter))]
	public IDbObject Device
	{
		get => _controller.Row.CatalogObject;
		set
		{
			// A null pick, such as a cancelled picker, is ignored and keeps the current device.
			if (value is not null)
			{
				// The replacement runs inside Attempt, which yields false when it fails rather
				// than throwing here.
				var replaced = _model.Attempt(() => _model.DeviceLinks.ReplaceDevice(_controller.Row, value));
				if (!replaced)
					_dialogs.ShowWarning(AsuProjectEditorLocalizationDictionary.НеУдалосьСменитьПрибор.GetLocalizedString().Format(_controller.Row.Position));
			}
		}
	}

	/// <summary>
	/// Catalog table of the device.
	/// </summary>
	[PropertyOrder(3)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.ТаблицаПрибора, ReadOnly = true)]
	public string DeviceTable => _controller.Row.CatalogDevice is { } device ? _model.TableTitleOf(device) : string.Empty;

	/// <summary>
	/// System element the device belongs to.
	/// </summary>
	[PropertyOrder(4)]
	[Property(Text = AsuDbLocalizationDictionary.SystemElement, ReadOnly = true)]
	public string Element => _controller.Row.Cabinet?.Element is { } element ? _model.Systems.FullNumber(element) : string.Empty;

	/// <summary>
	/// Number of ports of the device's modules.
	/// </summary>
	[PropertyOrder(5)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.Портов, ReadOnly = true)]
	public int Capacity => _controller.TotalCapacity;

	/// <summary>
	/// Number of signals connected to the device.
	/// </summary>
	[PropertyOrder(6)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.Сигналов, ReadOnly = true)]
	public int SignalCount => _controller.Signals.Length;

	/// <summary>
	/// Ports nothing is connected to.
	/// </summary>
	[PropertyOrder(7)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.Свободно, ReadOnly = true)]
	public int Free => _controller.TotalFree;

	/// <summary>
	/// Summary of the device's fill by type.
	/// </summary>
	[PropertyOrder(8)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.ПоТипам, ReadOnly = true)]
	public string ByType => _controller.Summary();

	/// <summary>
	/// Whether the device is calculated in specification.
	/// </summary>
	[PropertyOrder(99)]
	[Property(Text = PlatformLocalizationDictionary.IncludeInSpecification)]
	public bool InSpecification
	{
		// Stored as an exclusion flag, so the value is inverted on read; the setter passes the
		// inclusion value to the model.
		get => !_controller.Row.ExcludedFromSpecification;
		set => _model.CabinetDevices.SetInSpecification(_controller.Row, value);
	}

	/// <summary>
	/// Whether the device is marked by mask.
	/// </summary>
	[PropertyOrder(100)]
	[Property(Text = PlatformLocalizationDictionary.MarkedByMask)]
	public bool IsMarkedByMask
	{
		// Read from the row but written through the model, so the change goes through the cabinet
		// device collection.
		get => _controller.Row.IsByMask();
		set => _model.CabinetDevices.SetMarkedByMask(_controller.Row, value);
	}

	/// <inheritdoc />
	public IDbObject? PickDevice() => _dialogs.PickRecord(_controller.Row.CatalogTables(), Device);
}
