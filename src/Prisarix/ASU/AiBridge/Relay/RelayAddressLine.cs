using System;
using System.ComponentModel;
using System.Windows.Input;
using Prisarix.Platform.UI.Commands;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// One address of the relay, with the command that copies it.
/// </summary>
public sealed class RelayAddressLine : INotifyPropertyChanged
{
	private bool _copied;

	/// <summary>
	/// Initializes a new instance of the <see cref="RelayAddressLine"/> class.
	/// </summary>
	/// <param name="caption">The caption of the address.</param>
	/// <param name="text">The address itself.</param>
	/// <param name="copy">What to do when the address is copied.</param>
	public RelayAddressLine(string caption, string text, Action<RelayAddressLine> copy)
	{
		Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));
		Guard.ThrowIf.Argument.IsNull(text, nameof(text));
		Guard.ThrowIf.Argument.IsNull(copy, nameof(copy));

		Caption = caption;
		Text = text;
		// The line passes itself, so the owner can mark which line was copied.
		CopyCommand = new RelayCommand(_ => copy(this));
	}

	/// <inheritdoc/>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// Gets the caption of the address.
	/// </summary>
	public string Caption { get; }

	/// <summary>
	/// Gets the address itself.
	/// </summary>
	public string Text { get; }

	/// <summary>
	/// Gets the command that copies the address to the clipboard.
	/// </summary>
	public ICommand CopyCommand { get; }

	/// <summary>
	/// Gets a value indicating whether the address was just copied.
	/// </summary>
	public bool Copied
	{
		get => _copied;
		internal set
		{
			// The event is raised only on a real change, so the trigger that switches the button
			// label is not refired.
			if (value == _copied)
				return;
			_copied = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Copied)));
		}
	}
}
