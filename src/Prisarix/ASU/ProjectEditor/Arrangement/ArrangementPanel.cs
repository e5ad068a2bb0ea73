using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Common.Guard;
using Prisarix.Graphic.UI;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Панель компоновки в редакторе проекта: выбранные строки, подсказка, видимость, команды.
/// </summary>
/// <remarks>
/// Видима только при отмеченной галке. Пока она скрыта, выбранные строки только запоминаются
/// и показываются при включении.
/// </remarks>
public sealed class ArrangementPanel:IEditorPanel,INotifyPropertyChanged,IArrangementHost
{
	private bool _shown;
	/// <summary>
	/// Rows last passed to Show; kept while the panel is hidden so switching it on can display
	/// them.
	/// </summary>
	private ImmutableArray<IItem> _rows=ImmutableArray<IItem>.Empty;
	private readonly CommandServices _services;

	/// <see cref="IEditorPanel.GuideTip"/>
	public GuideTip GuideTip { get; }=GuideTip.Of(
		AsuProjectEditorLocalizationDictionary.КомпоновкаШкафа,
		AsuProjectEditorLocalizationDictionary.ПодсказкаКомпоновки);

	/// <see cref="IArrangementHost.Refresh"/>
	void IArrangementHost.Refresh()=>_services.Selection.Refresh();

	/// <see cref="IArrangementHost.Rebuild"/>
	void IArrangementHost.Rebuild()
		=>_services.Selection.Rebuild(_services.Selection.SelectedRows
			.Select(x=>x.Key)
			.ToImmutableArray());

	/// <see cref="IArrangementHost.Attempt"/>
	bool IArrangementHost.Attempt(Func<bool> write)
	{
		ThrowIf.Argument.IsNull(write,nameof(write));
		return _services.Model.Attempt(write);
	}

	/// <summary>Создаёт панель компоновки над моделью проекта.</summary>
	/// <param name="createViewer">Фабрика движка 3D для режима сцены.</param>
	internal ArrangementPanel(
		CommandServices services,
		IArrangementDialogs dialogs,
		Func<IGeometry3DViewerControl> createViewer)
	{
		ThrowIf.Argument.IsNull(services,nameof(services));
		ThrowIf.Argument.IsNull(dialogs,nameof(dialogs));
		_services=services;

		// The panel passes itself as the host, so the pane calls back into Refresh, Rebuild,
		// Attempt and Pick here.
		Pane=new ArrangementPane(services.Model.Arrangements,dialogs,this,createViewer);
		// The commands read and write Shown through these delegates, so the toolbar toggle goes
		// through the setter's notifications.
		Commands=new ArrangementCommands(()=>Shown,x=>Shown=x);
	}

	/// <see cref="IEditorPanel.PropertyChanged"/>
	/// <remarks>Уведомляет о смене видимости.</remarks>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>Плашка размещения выбранного шкафа.</summary>
	public ArrangementPane Pane { get; }

	/// <see cref="IEditorPanel.Commands"/>
	public ArrangementCommands Commands { get; }

	/// <summary>Галка «Компоновка» на панели инструментов: показывается ли панель компоновки.</summary>
	public bool Shown
	{
		get=>_shown;
		set
		{
			// Setting the same value returns early, so no redundant ShowRows or change
			// notifications fire.
			if(_shown==value)
				return;
			_shown=value;

			// Включают с уже выбранной строкой — показывать её.
			if(value)
				ShowRows();

			// Notified after ShowRows, so listeners see the pane already filled when the panel
			// turns visible.
			PropertyChanged?.Invoke(this,new(nameof(Shown)));
			Commands.Toggle.Refresh();
		}
	}

	/// <summary>
	/// Свойства выбранной части плашки для колонки «Свойства»; у скрытой панели их нет.
	/// </summary>
	public object? SelectedProperties=>Shown?Pane.SelectedPartProperties:null;

	/// <summary>
	/// Запоминает выбранные строки; видимая панель сразу их показывает.
	/// </summary>
	public void Show(ImmutableArray<IItem> rows,bool e)
	{
		// Stored even when hidden; the latest call wins and an empty array clears the selection.
		_rows=rows;

		// Скрытая панель покажет их при включении.
		if(Shown)
			ShowRows();
	}

	/// <summary>Возвращаться некуда: плашка одна.</summary>
	public void ReturnToRow()
	{
	}

	/// <summary>
	/// Выбирает в дереве строку указанного оборудования выбранного шкафа, а без неё — строку самого шкафа.
	/// </summary>
	void IArrangementHost.Pick(ArrangedKey? device)
	{
		// Without a cabinet on the pane there is no row to search under, and the method returns
		// below.
		var row=Pane.Arrangement?.Cabinet is {} cabinet
			? _services.Selection.Find(cabinet.Key())
			: null;

		// Оборудование ищется в поддереве шкафа; не нашлось — выбирается сам шкаф.
		var target=
			row!=null&&device is{} key?
				FindArranged([row],key)??row:
				row;

		// Шкафа нет — выбирать нечего.
		if(target is null)
			return;

		// Та же строка — Select ничего не сменит: пусть дерево пересоберёт панель
		// по новой модели.
		if(_services.Selection.SelectedRow==target)
			_services.Selection.Refresh();
		else
			_services.Selection.Select(target);
	}

	/// <summary>
	/// Ищет в строках и их поддеревьях строку с указанным оборудованием.
	/// </summary>
	private static IItem? FindArranged(IEnumerable<IItem> rows,ArrangedKey key)
	{
		foreach(var row in rows)
		{
			// Matches only rows that carry a non-null arranged key equal to the requested one;
			// depth-first, so the first match in tree order wins.
			if(row is IArrangedRow{Arranged: {} arranged}&&arranged==key)
				return row;

			if(row is not IItemComposite composite)
				continue;

			if(FindArranged(composite.Children,key) is{} found)
				return found;
		}
		return null;
	}

	/// <summary>Показывает плашку размещения выбранной строки</summary>
	private void ShowRows()
	{
		// Device and cabinet-row handling applies only to a single selection; with several rows
		// only the root cabinet is shown.
		var row=_rows.Length==1 ? _rows[0] as IProjectRow : null;
		// The cabinet comes from the root of the first row, so a nested device row still shows its
		// cabinet. An empty selection gives a null cabinet.
		var root=_rows.FirstOrDefault()?.Root();
		var cabinet=(root as ICabinetRow)?.Cabinet;

		Pane.Show(cabinet,(row as IArrangedRow)?.Arranged,row is ICabinetRow{Cabinet: not null});
	}
}
