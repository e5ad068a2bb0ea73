/*
 * Connects the chat composer's controls to the ChatViewModel bound as DataContext and keeps
 * keyboard focus on the question box. Enter sends the question, or queues it when sending is not
 * allowed, and Up recalls a question. Dropped files and clipboard pastes become attachments, but
 * only while a conversation exists. The model picker is a flyout attached to the composer. The
 * model button toggles it, and its Opened/Closed handlers update the button's "open" class and
 * post focus changes to the UI thread to run after the current event.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Windows.Input;
using Avalonia.Platform.Storage;
using Key = Avalonia.Input.Key;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class ChatView: UserControl
{
	public ChatView()
	{
		InitializeComponent();
		// Tunnel routing runs this handler before the TextBox's own key handling, so marking Enter
		// or Up handled keeps the TextBox from acting on it.
		QuestionBox.AddHandler(InputElement.KeyDownEvent, OnQuestionKeyDown, RoutingStrategies.Tunnel);
		QuestionBox.AddHandler(TextBox.PastingFromClipboardEvent, OnQuestionPasting);
		SendButton.Click += OnComposerButtonClick;
		QueueButton.Click += OnComposerButtonClick;
		StopButton.Click += OnComposerButtonClick;
		AttachButton.Click += OnComposerButtonClick;
		AddHandler(DragDrop.DragOverEvent, OnDragOver);
		AddHandler(DragDrop.DropEvent, OnDrop);
		if (ContextButton.Flyout is Flyout { Content: Interactive content } flyout)
		{
			content.AddHandler(Button.ClickEvent, OnContextCommandClick);
			flyout.Closed += OnContextFlyoutClosed;
		}
		ModelButton.Click += OnModelButtonClick;
		PickerView.CloseRequested += OnPickerCloseRequested;
		if (FlyoutBase.GetAttachedFlyout(Composer) is PopupFlyoutBase picker)
		{
			// Clicks on the model button pass through the flyout overlay and reach
			// OnModelButtonClick, which closes the open picker.
			picker.OverlayInputPassThroughElement = ModelButton;
			picker.Opened += OnPickerOpened;
			picker.Closed += OnPickerClosed;
		}
	}

	private void OnComposerButtonClick(object? e, RoutedEventArgs __) =>
		QuestionBox.Focus(NavigationMethod.Unspecified);

	private void OnDragOver(object? e, DragEventArgs args) => args.DragEffects = this.DataContext is ChatViewModel { HasConversation: true } && args.Data.Contains(DataFormats.Files)
			? DragDropEffects.Copy
			: DragDropEffects.None;

	private void OnDrop(object? e, DragEventArgs args)
	{
		if (this.DataContext is not ChatViewModel { HasConversation: true } chat) return;
		var transferItems = args.Data.GetFiles();
		if (transferItems is null) return;
		var builder = ImmutableArray.CreateBuilder<string>();
		foreach (var transferItem in transferItems)
			using (transferItem)
			{
				var localPath = transferItem.TryGetLocalPath();
				if (localPath is not null)
					builder.Add(localPath.Length > Path.GetPathRoot(localPath).Length ? localPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : localPath);
			}
		chat.Composer.Attachments.AddCommand.Execute(builder.ToImmutable());
	}

	private void OnQuestionKeyDown(object? e, KeyEventArgs args)
	{
		if (args.Key == Key.Enter && (args.KeyModifiers & KeyModifiers.Shift) == 0)
		{
			args.Handled = true;
			if (this.DataContext is ChatViewModel chat)
			{
				// Queue is the fallback when Send cannot run; if neither can, Enter is still
				// consumed and nothing happens.
				var command = chat.SendCommand.CanExecute(null) ? chat.SendCommand : chat.QueueCommand;
				if (command.CanExecute(null))
					command.Execute(null);
			}
		}
		else if (args is { Key: Key.Up, KeyModifiers: KeyModifiers.None } && this.DataContext is ChatViewModel chat2 && chat2.RecallCommand is var recall && recall.CanExecute(null))
		{
			args.Handled = true;
			recall.Execute(null);
			// The recalled text replaces the box content, so the caret is moved to its end.
			QuestionBox.CaretIndex = QuestionBox.Text?.Length ?? 0;
		}
	}

	private void OnQuestionPasting(object? e, RoutedEventArgs args)
	{
		if (this.DataContext is not ChatViewModel { HasConversation: true } chat) return;
		// If pasting attachments is not possible, the event stays unhandled and the TextBox pastes
		// text as usual.
		if (!chat.Composer.Attachments.PasteCommand.CanExecute(null)) return;
		args.Handled = true;
		chat.Composer.Attachments.PasteCommand.Execute(null);
	}

	private void OnContextCommandClick(object? e, RoutedEventArgs args)
	{
		// The Clear button leaves the flyout open and only refocuses the box; any other button in
		// the flyout closes it. Posting defers this until the current click has been processed.
		var keepOpen = this.DataContext is ChatViewModel vm
				&& args.Source is Button { Command: ICommand command }
				&& ReferenceEquals(command, vm.ClearCommand);
		Dispatcher.UIThread.Post(keepOpen ? FocusQuestion : CloseContextFlyout);
	}

	private void CloseContextFlyout()
	{
		this.ContextButton.Flyout?.Hide();
		FocusQuestion();
	}

	private void FocusQuestion() => QuestionBox.Focus(NavigationMethod.Unspecified);

	private void OnContextFlyoutClosed(object? e, EventArgs __)
	{
		// A clear still pending when the flyout closes is cancelled, so it does not carry into the
		// next opening.
		if (this.DataContext is ChatViewModel { IsClearPending: true } vm)
			vm.CancelClearCommand.Execute(null);
	}

	private void OnModelButtonClick(object? e, RoutedEventArgs __)
	{
		if (FlyoutBase.GetAttachedFlyout(Composer) is not FlyoutBase composer) return;
		if (this.DataContext is not ChatViewModel chat) return;
		if (composer.IsOpen)
		{
			ClosePicker();
			return;
		}
		// The picker view model is opened and the view is sized to the composer's current width
		// before the flyout is shown.
		chat.Picker.Open();
		PickerView.Width = Composer.Bounds.Width;
		FlyoutBase.ShowAttachedFlyout(Composer);
	}

	private void OnPickerOpened(object? e, EventArgs __)
	{
		ModelButton.Classes.Set("open", true);
		Dispatcher.UIThread.Post(PickerView.FocusSelectedModel);
	}

	private void OnPickerClosed(object? e, EventArgs __)
	{
		ModelButton.Classes.Set("open", false);
		Dispatcher.UIThread.Post(FocusQuestionAfterPicker);
	}

	private void FocusQuestionAfterPicker()
	{
		var manager = TopLevel.GetTopLevel(this)?.FocusManager;
		if (manager is null) return;
		var focused = manager.GetFocusedElement();
		// Focus is taken back only when nothing is focused, the model button is focused, or the
		// focused visual has left the visual tree. Focus the user moved elsewhere is left alone.
		if (focused is not null && !ReferenceEquals(focused, ModelButton)
			&& (focused is not Visual visual || visual.GetVisualRoot() is not null)) return;
		QuestionBox.Focus(NavigationMethod.Unspecified);
	}

	private void OnPickerCloseRequested(object? e, EventArgs __) => ClosePicker();

	private void ClosePicker()
	{
		FlyoutBase.GetAttachedFlyout(Composer)?.Hide();
		QuestionBox.Focus(NavigationMethod.Unspecified);
	}
}
