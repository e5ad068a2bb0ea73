/*
 * Init-only options for a progress bar. The defaults are empty header text, a step of 2 percent, a
 * maximum of 100, and no cancelling. The two validated setters keep HeaderText non-null and the
 * step within range.
 */
using Prisarix.Utils;

namespace Prisarix.Studio.Forms
{
    public sealed class ProgressBarOptions
    {
        private readonly string _headerText = string.Empty;
        private readonly int _progressStep = 2;

        public string HeaderText
        {
            get => _headerText;
            init
            {
                // A null header is rejected, so HeaderText is never null.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _headerText = value;
            }
        }

        public int ProgressStep
        {
            get => _progressStep;
            init
            {
                // The valid range is 1 to 100 inclusive. For example, 1 and 100 are accepted,
                // while 0 and 101 throw.
                if (value is < 1 or > 100)
                {
                    throw new System.ArgumentOutOfRangeException(nameof(value), value, "Progress step must be between 1 and 100 percent.");
                }

                _progressStep = value;
            }
        }

        public int ProgressMaximum { get; init; } = 100;

        public bool CanCancel { get; init; }
    }
}
