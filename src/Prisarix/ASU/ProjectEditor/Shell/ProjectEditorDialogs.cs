/*
 * Gathers the project editor's windowed interaction in one class. Typed object picks go through
 * the data source's UserSelect and are cast with as, so a cancelled pick or an object of another
 * type yields null. Module picks are handed to ModulePicker along with the caller's filter and
 * setup callbacks. Count questions, confirmations, warnings and the Excel file choice open modal
 * windows, and each one fetches its owner from the owner delegate at the moment it is shown.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform.Localization;
using Microsoft.Win32;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
///     Диалоги редактора проекта над средствами платформы:
///     выбор объектов в дереве с учётом типа (<c>IDataSource.UserSelect</c>),
///     подбор модуля и спросы в <c>MessageBox</c>. Здесь собрана вся работа
///     с окнами, чтобы модель проекта её не знала.
/// </summary>
public sealed class ProjectEditorDialogs : IProjectEditorDialogs
{
	/// <summary>
	/// Invoked on every show rather than once, so the owner window may appear or change after
	/// construction; it may return null, which Show handles.
	/// </summary>
	private readonly Func<Window?> _owner;

	/// <summary>
	///     Принимает владельца видом отложенного запроса: окно-владелец
	///     запрашивается в момент показа диалога.
	/// </summary>
	public ProjectEditorDialogs(Func<Window?> owner, IDataSource dataSource)
	{
		ArgumentNullException.ThrowIfNull(owner);
		ArgumentNullException.ThrowIfNull(dataSource);

		_owner = owner;
		_dataSource = dataSource;
	}

	/// <summary>
	/// Backs every typed pick, module picking and locating a record in ShowInDatabase.
	/// </summary>
	private readonly IDataSource _dataSource;

	/// <summary>
	/// Re-read for each message box, so the caption follows the current localization.
	/// </summary>
	private static string Title => AsuProjectEditorLocalizationDictionary.РедакторПроектаАСУ
		.GetLocalizedString();

	/// <inheritdoc />
	public Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplate? PickTemplate() =>
		_dataSource
			.UserSelect(new[] { typeof(Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplate) })
			?.Object
		as Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplate;

	/// <inheritdoc />
	public Prisarix.OPS.Db.DbTables.DbDevices.DbOpsController? PickController() =>
		_dataSource
			.UserSelect(new[] { typeof(Prisarix.OPS.Db.DbTables.DbDevices.DbOpsController) })
			?.Object
		as Prisarix.OPS.Db.DbTables.DbDevices.DbOpsController;

	/// <inheritdoc />
	public Prisarix.OPS.Db.DbTables.DbDevices.DbOpsShell? PickEnclosure() =>
		_dataSource
			.UserSelect(new[] { typeof(Prisarix.OPS.Db.DbTables.DbDevices.DbOpsShell) })
			?.Object
		as Prisarix.OPS.Db.DbTables.DbDevices.DbOpsShell;

	/// <inheritdoc />
	public Prisarix.CAE.Db.DbMaterialSets.DbCaeMaterialUtility? PickMaterial() =>
		_dataSource
			.UserSelect(new[] { typeof(Prisarix.CAE.Db.DbMaterialSets.DbCaeMaterialUtility) })
			?.Object
		as Prisarix.CAE.Db.DbMaterialSets.DbCaeMaterialUtility;

	/// <inheritdoc />
	public IDbObject? PickDevice(ImmutableArray<System.Type> tables) =>
		_dataSource.UserSelect(tables.ToArray())?.Object as IDbObject;

	/// <inheritdoc />
	public DbOpsDevice? PickModule(
		ImmutableArray<System.Type> tables,
		Func<DbOpsDevice, bool> fits,
		Action<DbOpsDevice> prepareNew)
	{
		ArgumentNullException.ThrowIfNull(fits);
		ArgumentNullException.ThrowIfNull(prepareNew);

		// The data source and both callbacks pass through unchanged; how fits and prepareNew are
		// applied is up to ModulePicker.
		return Prisarix.ObjectLib.ASU.Db.Catalog.Devices.ModulePicker.PickModule(
			_dataSource, tables, fits, prepareNew);
	}

	/// <inheritdoc />
	public int? AskInstanceCount(InstanceCountQuestion question)
	{
		ArgumentNullException.ThrowIfNull(question);

		var dialog = new InstanceCountDialog
			{
				Owner = _owner(),
				DataContext = question
			};
		// Only an accepted dialog yields its Count; cancelling or closing it returns null.
		return dialog.ShowDialog() == true ? dialog.Count : null;
	}

	/// <inheritdoc />
	public bool Confirm(string question)
	{
		ArgumentNullException.ThrowIfNull(question);
		// Any result other than Yes gives false.
		return Show(question, MessageBoxButton.YesNo, MessageBoxImage.Question)
		       == MessageBoxResult.Yes;
	}

	/// <inheritdoc />
	public void ShowWarning(string message)
	{
		ArgumentNullException.ThrowIfNull(message);
		Show(message, MessageBoxButton.OK, MessageBoxImage.Warning);
	}

	/// <inheritdoc />
	public void ShowInDatabase(IDbObject record)
	{
		ArgumentNullException.ThrowIfNull(record);
		// Locates the record by its runtime type, not the declared interface, together with its
		// DbId.
		_dataSource.UserSelect(record.GetType(), record.DbId);
	}

	/// <inheritdoc />
	public string? PickIoTable()
	{
		var dialog = new OpenFileDialog
		{
			Title = AsuProjectEditorLocalizationDictionary.ТаблицаIOДляСверки.GetLocalizedString(),
			Filter = AsuProjectEditorLocalizationDictionary.ФайлыExcel.GetLocalizedString(),
			CheckFileExists = true
		};
		// The file name is returned only when the user confirms the dialog; otherwise null.
		return dialog.ShowDialog(_owner()) == true ? dialog.FileName : null;
	}

	private MessageBoxResult Show(
		string text,
		MessageBoxButton buttons,
		MessageBoxImage image)
	{
		var owner = _owner();

		// Without an owner the overload that takes no window is used; otherwise the box is modal
		// to the owner.
		return owner is null
			? MessageBox.Show(text, Title, buttons, image)
			: MessageBox.Show(owner, text, Title, buttons, image);
	}
}
