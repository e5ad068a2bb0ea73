using System;
using System.Windows.Controls;
using Guard;
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// Обертка над <see cref="TextBlock"/> и <see cref="ProgressBar"/>
	/// строки состояния для <see cref="IStatus"/>.
	/// </summary>
	internal sealed class StatusBarWrapper : IStatus
	{
		private readonly TextBlock _message;
		private readonly ProgressBarWrapper _progress;
		private string _text = string.Empty;

		/// <summary>
		/// Инициализирует объект.
		/// </summary>
		public StatusBarWrapper(TextBlock message, ProgressBar progress)
		{
			ThrowIf.Argument.IsNull(message, nameof(message));
			ThrowIf.Argument.IsNull(progress, nameof(progress));
			_message = message;
			_progress = new ProgressBarWrapper(progress);
		}

		public string Message
		{
			get => _text;

			set
			{
				// Null is rejected so the getter always returns a string; empty text is allowed.
				ThrowIf.Argument.IsNull(value, nameof(value));
				_text = value;
				OnUiThread(() => _message.Text = value);
			}
		}

		/// <summary>
		/// Gets the progress bar.
		/// </summary>
		public IProgress Progress
		{
			get => _progress;
		}

		/// <summary>
		/// Stored only; nothing is shown for it.
		/// </summary>
		public InternetStatus InternetStatus { get; set; }

		private void OnUiThread(Action action)
		{
			if (_message.Dispatcher.CheckAccess())
				action();
			else
				_message.Dispatcher.Invoke(action);
		}
	}
}
