/*
 * Modal dialog for entering a zone name, bound to itself as data context. Each text change
 * rechecks whether the text is among the taken names and stores it as ZoneName, raising change
 * notifications for both. OK closes the dialog with a true result only when the name is non-empty
 * and not taken.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.View;

/// <summary>
/// Логика взаимодействия для RoomZoneEditorNameDialogView.xaml
/// </summary>
public sealed partial class RoomZoneEditorNameDialogView : Window, INotifyPropertyChanged
{
	private readonly ConstantSet<string> _takenNames;
	private string _zoneName;
	private bool _isNameTaken;

	public string ZoneName
	{
		get => _zoneName;
		private set
		{
			_zoneName = value;
			OnPropertyChanged();
		}
	}

	public bool IsNameTaken
	{
		get => _isNameTaken;
		private set
		{
			_isNameTaken = value;
			OnPropertyChanged();
		}
	}

	public bool IsNameValid => !IsNameTaken && !string.IsNullOrEmpty(_zoneName);

	public RoomZoneEditorNameDialogView(string initialName, ConstantSet<string> takenNames)
	{
		Ensure.That(initialName).IsNotNull();

		_takenNames = takenNames;

		InitializeComponent();
		DataContext = this;

		// Set after InitializeComponent and DataContext so the bound controls receive the initial
		// name through the change notification.
		ZoneName = initialName;
	}

	/// <summary>
	/// Builds the dialog with an empty name and an empty set of taken names.
	/// </summary>
	public RoomZoneEditorNameDialogView() : this(string.Empty, ConstantSet<string>.Empty)
	{
	}

	private void ButtonOkOnClick(object sender, RoutedEventArgs e)
	{
		if (!IsNameValid)
		{
			return;
		}

		DialogResult = true;
		Close();
	}

	private void OnTextChanged(object sender, TextChangedEventArgs e)
	{
		Ensure.That(sender).IsNotNull();

		TextBox? textBox = sender as TextBox;
		Ensure.That(textBox).IsNotNull();

		IsNameTaken = _takenNames.Contains(textBox.Text);
		ZoneName = textBox.Text;
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
