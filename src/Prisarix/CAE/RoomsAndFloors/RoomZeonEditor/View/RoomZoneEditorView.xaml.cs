/*
 * Window hosting the zone editor. Given a model, it wraps it in a RoomZoneEditorViewModel as data
 * context before loading the markup, while the parameterless constructor sets no data context.
 */
using System.Windows;
using Guard;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.ViewModel;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.View;

/// <summary>
/// Логика взаимодействия для RoomZoneEditorView.xaml
/// </summary>
public sealed partial class RoomZoneEditorView : Window
{
	public RoomZoneEditorView(IRoomZoneEditorModel roomZoneEditorModel)
	{
		Ensure.That(roomZoneEditorModel).IsNotNull();

		DataContext = new RoomZoneEditorViewModel(roomZoneEditorModel);

		InitializeComponent();
	}

	public RoomZoneEditorView()
	{
		InitializeComponent();
	}

	private void ButtonCloseOnClick(object sender, RoutedEventArgs e)
	{
		Close();
	}
}
