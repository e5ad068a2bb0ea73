using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using static Guard.ThrowIf;

namespace Prisarix.RbimExchange.Import.ProgressWindow
{
    /// <summary>
    /// Представляет прогресс-бар на окне Revit
    /// </summary>
    public sealed class ProgressWindowViewModel : IProgressBar, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the bound progress state. Updated fires on every message change, but on value
        /// changes only at steps derived from MaxValue.
        /// </summary>
        private int _value;
        private int _minValue;
        private int _maxValue;
        private bool _isIndeterminate;
        private string _message;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="ProgressWindowViewModel"/>
        /// </summary>
        public ProgressWindowViewModel()
        {
            // Defaults to an indeterminate bar over 0..1 with an empty message, so bindings never
            // receive null text.
            _maxValue = 1;
            _isIndeterminate = true;
            _message = string.Empty;
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="ProgressWindowViewModel"/>
        /// </summary>
        /// <param name="minimum">Минимальное значение для прогресса</param>
        /// <param name="maximum">Максимальное значение для прогресса</param>
        /// <param name="isIndeterminate">True, если должна быть выполнена анимация</param>
        /// <param name="message">Текущее сообщение для показа пользователю</param>
        public ProgressWindowViewModel(int minimum, int maximum, string message, bool isIndeterminate)
        {
            Argument.IsNull(message, nameof(message));

            // These go through the setters, so each raises PropertyChanged. The message is
            // assigned to the field, so Updated is not raised here. Value starts at 0.
            MinValue = minimum;
            MaxValue = maximum;
            IsIndeterminate = isIndeterminate;
            _message = message;
        }

        /// <summary>
        /// True, если должна быть выполнена анимация
        /// </summary>
        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set
            {
                _isIndeterminate = value;
                OnPropertyChanged();
                // Range notifications are repeated so bindings re-read MinValue and MaxValue when
                // the bar switches between determinate and indeterminate mode.
                OnPropertyChanged(nameof(MaxValue));
                OnPropertyChanged(nameof(MinValue));
            }
        }

        /// <summary>
        /// Текущее сообщение для показа пользователю
        /// </summary>
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged();
                // Every message change raises Updated. Value changes, unlike this, are throttled.
                Updated?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Минимальное значение для прогресса
        /// </summary>
        public int MinValue
        {
            get => _minValue;
            set
            {
                _minValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Максимальное значение для прогресса
        /// </summary>
        public int MaxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Текущее значение для прогресса
        /// </summary>
        public int Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged();
                // Below 100 every change raises Updated. This also covers zero and negative
                // maxima, so the divisor below is never zero.
                if (MaxValue < 100)
                {
                    Updated?.Invoke(this, new EventArgs());
                    return;
                }
                // Raises Updated once per hundredth of the range. MaxValue 1000 gives a step of
                // 10, so values 0, 10, 20… notify. For MaxValue 100 to 199 the step is 1 and every
                // value notifies.
                if (value % (MaxValue / 100) == 0)
                {
                    Updated?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Происходит при изменении любого свойства
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Происходит при обновлении свойства
        /// </summary>
        public event EventHandler Updated;
    }
}
