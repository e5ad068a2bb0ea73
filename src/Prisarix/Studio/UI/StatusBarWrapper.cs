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

		/// <summary>
		/// Инициализирует объект для строки состояния формы WinForms: текст и индикатор
		/// выполнения размещаются в ней как один элемент WPF.
		/// </summary>
		public StatusBarWrapper(System.Windows.Forms.StatusStrip statusStrip)
			: this(statusStrip, new TextBlock(), new ProgressBar())
		{
		}

		private StatusBarWrapper(System.Windows.Forms.StatusStrip statusStrip, TextBlock message, ProgressBar progress)
			: this(message, progress)
		{
			ThrowIf.Argument.IsNull(statusStrip, nameof(statusStrip));

			// The progress bar keeps a fixed width at the right end; the text takes the rest.
			progress.Width = 150;
			progress.Margin = new System.Windows.Thickness(4, 2, 4, 2);
			message.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			var panel = new DockPanel { LastChildFill = true };
			DockPanel.SetDock(progress, Dock.Right);
			panel.Children.Add(progress);
			panel.Children.Add(message);

			var host = new System.Windows.Forms.Integration.ElementHost { Child = panel };
			var item = new System.Windows.Forms.ToolStripControlHost(host)
			{
				AutoSize = false,
				Width = Math.Max(statusStrip.Width - 20, 100)
			};
			statusStrip.Items.Add(item);
			// The item follows the strip's width when the form is resized.
			statusStrip.SizeChanged += (_, _) => item.Width = Math.Max(statusStrip.Width - 20, 100);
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
