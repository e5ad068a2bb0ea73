using System;
using System.ComponentModel;
using System.Threading;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Progress of an operation that runs on a <see cref="BackgroundWorker"/>: setting the value or
    /// the text reports them to the worker, whose progress event shows them on the form's thread.
    /// The operation cannot be cancelled from the form.
    /// </summary>
    public sealed class ProgressState : IProgressState
    {
        private readonly BackgroundWorker _worker;
        private int _progressValue;
        private string _progressText = string.Empty;

        public ProgressState(BackgroundWorker worker, int maximum)
        {
            _worker = worker ?? throw new ArgumentNullException(nameof(worker));
            ProgressMaximum = maximum;
        }

        public int ProgressValue
        {
            get => _progressValue;
            set
            {
                _progressValue = value;
                _worker.ReportProgress(value);
            }
        }

        public int ProgressMaximum { get; set; }

        public string ProgressText
        {
            get => _progressText;
            set
            {
                _progressText = value ?? string.Empty;
                _worker.ReportProgress(_progressValue, _progressText);
            }
        }

        /// <summary>
        /// Kept with the state; the form shows the header it was given.
        /// </summary>
        public string ProgressHeaderText { get; set; } = string.Empty;

        public CancellationToken CancellationToken => CancellationToken.None;
    }
}
