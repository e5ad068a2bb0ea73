/*
 * Holds the progress of a synchronization run for data binding, and every property set raises
 * PropertyChanged. Turning IsSynchronizing on creates a new cancellation source, and any change to
 * IsSynchronizing sets ProcessedCount back to zero.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Prisarix.Data
{
    /// <summary>
    /// Состояние синхронизации
    /// </summary>
    public class SynchronizationState : INotifyPropertyChanged
    {
        #region Events

        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion Events

        #region Fields 

        private int _processedCount;

        /// <summary>
        /// Starting at 1 keeps a ProcessedCount / TotalCount ratio defined before a real total is
        /// assigned.
        /// </summary>
        private int _totalCount = 1;

        private bool _isSynchronizing;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Количество обработанных элементов.
        /// </summary>
        public int ProcessedCount 
        {
            get => _processedCount;
            // There is no equality check, so assigning the same value still raises
            // PropertyChanged.
            set
            {
                _processedCount = value;
                OnPropertyChanged(nameof(ProcessedCount));
            }  
        }

        /// <summary>
        /// Количества элементов.
        /// </summary>
        public int TotalCount
        {
            get => _totalCount;
            set
            {
                _totalCount = value;
                OnPropertyChanged(nameof(TotalCount));
            }
        }

        /// <summary>
        /// Сериализуется ли база или нет.
        /// </summary>
        public bool IsSynchronizing
        {
            get => _isSynchronizing;
            set
            {
                _isSynchronizing = value;
                
                // Setting it to false keeps the current source, so a cancellation requested during
                // the run can still be read afterwards.
                if (_isSynchronizing)
                    CancellationToken = new CancellationTokenSource();
                
                // This runs at both start and end, and its notification is raised before the one
                // for IsSynchronizing.
                ProcessedCount = 0;
                
                OnPropertyChanged(nameof(IsSynchronizing));
            }
        }

        public CancellationTokenSource? CancellationToken { get; set; }

        #endregion Properties

        private void OnPropertyChanged(string propertyName)
        {
            // The handlers run synchronously on the thread that set the property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
