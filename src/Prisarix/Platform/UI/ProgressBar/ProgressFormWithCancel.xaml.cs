/*
 * Shows a progress window that runs work over each item of a collection through a generic view
 * model; Initialize must be called before the window loads, as it sets the DataContext and passes
 * the Loaded event to the view model, and the window closes when the view model raises Done or the
 * user cancels.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Prisarix.Platform.UI.ProgressBar;

public sealed partial class ProgressFormWithCancel
{
	public ProgressFormWithCancel()
	{
		InitializeComponent();
	}

	public void Initialize<T>(Action<T> work, ReadOnlyCollection<T> data)
	{
		var viewModel = new ProgressFormWithCancelViewModel<T>(work, data);
		DataContext = viewModel;

		// Обрабатываем событие и запускаем задачу выполнения, блокировать будет диалоговое окно
		Loaded += viewModel.ProgressFormShown;
		viewModel.Done += (_, _) => Close();
	}

	/// <summary>
	/// Until Initialize sets DataContext, this returns null, so the properties throw while the
	/// button handlers skip via ?.
	/// </summary>
	private IProgressFormWithCancelViewModel ViewModel => (IProgressFormWithCancelViewModel)DataContext;

	public string ProgressHeaderText
	{
		get => ViewModel.ProgressHeaderText;
		set => ViewModel.ProgressHeaderText = value;
	}

	public bool IsDone
	{
		get { return ViewModel.IsDone; }
	}

	private void PauseButtonClick(object? sender, RoutedEventArgs e)
	{
		ViewModel?.Pause();
	}

	private void CancelButtonClick(object sender, RoutedEventArgs e)
	{
		ViewModel?.Cancel();
		Close();
	}
}
