/*
 * Adapts a WPF ProgressBar to IProgress. It keeps its own copies of min, max, value and
 * visibility, so the getters never touch the control. Each setter stores the new value and then
 * pushes it to the bar through OnUiThread, which runs the action directly on the dispatcher thread
 * and otherwise waits on Dispatcher.Invoke.
 */
using System;
using System.Windows.Controls;
using Guard;
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// Обертка <see cref="ProgressBar"/> для <see cref="IProgress"/>.
	/// </summary>
	internal sealed class ProgressBarWrapper : IProgress
	{
		private readonly ProgressBar _bar;

		private int _min;
		private int _max = 100;
		private int _value;
		private bool _visible;

		/// <summary>
		/// Инициализирует объект.
		/// </summary>
		public ProgressBarWrapper(ProgressBar bar)
		{
			ThrowIf.Argument.IsNull(bar, nameof(bar));
			_bar = bar;
			_bar.Minimum = _min;
			_bar.Maximum = _max;
			// The bar stays hidden until Visible is set to true.
			_bar.Visibility = System.Windows.Visibility.Hidden;
		}

		public int Min
		{
			get => _min;

			set
			{
				_min = value;
				OnUiThread(() => _bar.Minimum = value);
			}
		}

		public int Max
		{
			get => _max;

			set
			{
				_max = value;
				OnUiThread(() => _bar.Maximum = value);
			}
		}

		public int Value
		{
			get => _value;

			set
			{
				// With range 0 to 100, 150 is stored as 100 and -5 as 0; later Min or Max changes
				// do not re-clamp the stored value.
				_value = Math.Max(_min, Math.Min(_max, value));
				// The lambda captures this local, so it pushes the clamped value.
				int shown = _value;
				OnUiThread(() => _bar.Value = shown);
			}
		}

		public bool Visible
		{
			get => _visible;

			set
			{
				_visible = value;
				OnUiThread(() => _bar.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden);
			}
		}

		private void OnUiThread(Action action)
		{
			if (_bar.Dispatcher.CheckAccess())
				action();
			else
				_bar.Dispatcher.Invoke(action);
		}
	}
}
