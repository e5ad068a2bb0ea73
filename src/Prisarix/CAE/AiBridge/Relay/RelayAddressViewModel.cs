/*
 * Builds the three copyable address lines for the relay dialog and keeps at most one of them
 * marked as copied. Each line's command passes the line back to the view model. The view model
 * copies its text through the injected delegate and, on success, moves the mark to that line.
 */
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Utils;
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Windows.Input;

namespace Prisarix.CAE.AiBridge.Relay
{
    /// <summary>
    /// Lists the ways an agent can reach the relay: the Streamable HTTP address, the SSE address and the stdio command line. It marks the line that was copied last.
    /// </summary>
    public sealed class RelayAddressViewModel
    {
        /// <summary>
        /// Returns false when copying failed, which leaves the current mark where it was.
        /// </summary>
        private readonly Func<string, bool> _copy;

        public RelayAddressViewModel(Prisarix.CAE.AiBridge.Contract.HttpRelayState state, string stdioCommand, Func<string, bool> copy)
        {
            Guard.ThrowIf.Argument.IsNull(state, nameof(state));
            Guard.ThrowIf.Argument.IsNull(stdioCommand, nameof(stdioCommand));
            Guard.ThrowIf.Argument.IsNull(copy, nameof(copy));

            _copy = copy;
            Lines = ImmutableArray.Create(
                new RelayAddressLine(BridgeRelayLocalizationDictionary.АдресStreamableHttp.GetLocalizedString(), state.StreamableHttpUrl, Copy),
                new RelayAddressLine(BridgeRelayLocalizationDictionary.АдресSse.GetLocalizedString(), state.SseUrl, Copy),
                new RelayAddressLine(BridgeRelayLocalizationDictionary.КомандаДляStdio.GetLocalizedString(), stdioCommand, Copy));
        }

        public ImmutableArray<RelayAddressLine> Lines { get; }

        private void Copy(RelayAddressLine line)
        {
            if (_copy(line.Text) is false)
                return;

            // Reference equality picks out the clicked line, so lines with equal text still count
            // separately. Example: copying the SSE line after the HTTP line clears HTTP, marks SSE
            // and leaves stdio unchanged.
            foreach (RelayAddressLine each in Lines)
                each.Copied = ReferenceEquals(each, line);
        }
    }

    /// <summary>
    /// One of the agent addresses. <see cref="Copied"/> is true only for the line that was copied last.
    /// </summary>
    public sealed class RelayAddressLine : INotifyPropertyChanged
    {
        private bool _copied;

        public RelayAddressLine(string caption, string text, Action<RelayAddressLine> copy)
        {
            Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            Guard.ThrowIf.Argument.IsNull(copy, nameof(copy));

            Caption = caption;
            Text = text;
            // The command captures this line, so the view model knows which line was used.
            CopyCommand = new RelayCommand(_ => copy(this));
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public string Caption { get; }

        public string Text { get; }

        public ICommand CopyCommand { get; }

        public bool Copied
        {
            get => _copied;

            // The setter is internal so that only the view model moves the mark.
            internal set
            {
                // No event is raised when the value is unchanged, so clearing lines that are
                // already false raises nothing.
                if (value == _copied)
                    return;

                _copied = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Copied)));
            }
        }
    }
}
