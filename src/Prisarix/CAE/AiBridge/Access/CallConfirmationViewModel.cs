/*
 * Holds the confirmation dialog's state: the question, the shown arguments with a length cap, and
 * a countdown in whole seconds. The window calls Tick once a second. Each Tick lowers SecondsLeft
 * and notifies the bound texts, and reaching zero answers deny. Both commands go through Answer,
 * which keeps only the first answer and raises CloseRequested so the window closes.
 */
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using System;
using System.ComponentModel;
using System.Windows.Input;
using static System.Globalization.CultureInfo;

namespace Prisarix.CAE.AiBridge.Access;

public sealed class CallConfirmationViewModel : INotifyPropertyChanged
{
    private const int ArgumentsLimit = 400;

    public CallConfirmationViewModel(string title, string arguments, TimeSpan timeToAnswer)
    {
        _ = Guard.ThrowIf.Argument.IsNull(title);
        _ = Guard.ThrowIf.Argument.IsNull(arguments);
        Question = string.Format(CurrentCulture, AccessLocalizationDictionary.ВнешняяПрограммаХочет_0.GetLocalizedString(), title);
        // Example: 1000 characters of JSON are shown as the first 400 plus an ellipsis.
        Arguments = arguments.Length > ArgumentsLimit ? arguments[..ArgumentsLimit] + "…" : arguments;
        // Seconds are truncated and at least 1: 7.9 s gives 7 and 0.3 s gives 1, so the countdown
        // never starts at zero and Tick reaches exactly zero.
        SecondsLeft = Math.Max(1, (int)timeToAnswer.TotalSeconds);
        AllowCommand = new RelayCommand(_ => Answer(true));
        DenyCommand = new RelayCommand(_ => Answer(false));
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler? CloseRequested;

    public string Question { get; }
    public string Arguments { get; }
    public int SecondsLeft { get; private set; }

    public string Countdown => string.Format(CurrentCulture,
        AccessLocalizationDictionary.БезОтветаВызовОтклонитсяЧерез_0.GetLocalizedString(), SecondsLeft);

    public ICommand AllowCommand { get; }
    public ICommand DenyCommand { get; }

    public bool? Allowed { get; private set; }

    public void Tick()
    {
        // Once answered, the countdown freezes and no further notifications are raised.
        if (Allowed is not null)
            return;
        SecondsLeft--;
        PropertyChanged?.Invoke(this, new(nameof(SecondsLeft)));
        PropertyChanged?.Invoke(this, new(nameof(Countdown)));
        if (SecondsLeft == 0)
            Answer(false);
    }

    private void Answer(bool allowed)
    {
        // Keeps a late tick and a click from both answering; the first one wins.
        if (Allowed is not null)
            return;
        Allowed = allowed;
        CloseRequested?.Invoke(this, EventArgs.Empty);
    }
}
