using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Presentation.Attachments;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// The input box at the bottom of the chat view: the text of the message and the attachments waiting
/// to go with it. It lives as long as the chat so the unsent message survives the hiding of the view.
/// </summary>
internal sealed class ComposerViewModel: ViewModel
{
    private readonly ChatConfiguration _configuration;
    private          int               _caretIndex;
    private          string?           _imageWarning;
    private          string            _input = "";

    /// <summary>
    /// Creates the input box which owns the attachments.
    /// </summary>
    /// <param name="attachments">The attachments of the messages.</param>
    /// <param name="configuration">The configuration of the application.</param>
    internal ComposerViewModel(AttachmentsViewModel attachments, ChatConfiguration configuration)
    {
        Guard.ThrowIf.Argument.IsNull(attachments);
        Guard.ThrowIf.Argument.IsNull(configuration);
        Attachments = attachments;
        _configuration = configuration;
        attachments.PropertyChanged += OnAttachmentsChanged;
        configuration.Changed += OnConfigurationChanged;
    }

    /// <summary>
    /// Gets the text of the message which will be sent with the next question.
    /// </summary>
    public string Input
    {
        get => _input;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // CanTake depends on the text, so every change of the text also raises it for the send
            // and queue commands.
            if (SetProperty(ref _input, value)) OnPropertyChanged(nameof(CanTake));
        }
    }

    /// <summary>
    /// Gets the attachments of the message; their waiting line lives on the composer, beside the input.
    /// </summary>
    public AttachmentsViewModel Attachments { get; }

    /// <summary>
    /// Gets or sets where the keyboard caret is in <see cref="Input"/>. Inserting an expanded snippet
    /// needs it, because the new text goes at the caret rather than at the start of the box.
    /// </summary>
    public int CaretIndex
    {
        get => _caretIndex;
        set => SetProperty(ref _caretIndex, value);
    }

    /// <summary>
    /// Gets the warning that an image is waiting for a model which cannot read it, or
    /// <see langword="null"/> when there is nothing to warn about. The model stays selectable: adding an
    /// image is often the reason to look for another one, and the choice is the user's.
    /// </summary>
    public string? ImageWarning
    {
        get => _imageWarning;
        // A pending image warning blocks taking the message, so a change of the warning also
        // changes CanTake.
        private set { if (SetProperty(ref _imageWarning, value)) OnPropertyChanged(nameof(CanTake)); }
    }

    /// <summary>
    /// Gets a value indicating whether <see cref="Take"/> will succeed.
    /// </summary>
    public bool CanTake => !Attachments.IsReading && ImageWarning == null &&
                           (!string.IsNullOrWhiteSpace(Input) || Attachments.HasItems);

    /// <summary>
    /// Takes the message from the input box, leaving it empty for the next one.
    /// </summary>
    internal Question Take()
    {
        Question question = new(Input, Attachments.Take());
        // The attachments were taken first and the input is emptied afterwards, so a failure in
        // taking them leaves the text in the box.
        Input = "";
        return question;
    }

    /// <summary>
    /// Puts back a message a question is waiting for; used when the question is taken back off the
    /// queue, so it can be changed instead of lost. The text and the attachments are put back one step
    /// from where they are, so the message which might already be in the box is kept and another one
    /// taken back later tops it up instead of replacing it.
    /// </summary>
    internal void Restore(ImmutableArray<Question> messages)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!messages.IsDefault);
        string previous = Input;
        // Restored messages come first and the text already in the box comes last, and blank parts
        // are dropped; for example "a" restored over "b" gives "a\n\nb".
        Input = string.Join("\n\n", messages.Select(message => message.Text).Append(previous).Where(text => !string.IsNullOrWhiteSpace(text)));
        // The caret stays at its place in the earlier text, moved by the length of the text put in
        // front: restoring "a" over "b" with the caret at 1 moves it to 3 + 1 = 4.
        CaretIndex = string.IsNullOrWhiteSpace(previous) ? Input.Length : Input.Length - previous.Length + Math.Min(CaretIndex, previous.Length);
        Attachments.Restore(messages.SelectMany(message => message.Attachments).ToImmutableArray());
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        Attachments.PropertyChanged -= OnAttachmentsChanged;
        _configuration.Changed -= OnConfigurationChanged;
    }

    /// <summary>
    /// Gets the warning that an image is waiting for a model which cannot read it, or
    /// <see langword="null"/> when there is nothing to warn about.
    /// </summary>
    private string? FindImageWarning()
    {
        ChatSettings   settings = _configuration.Current;
        // The model is looked up only when images are waiting; with no images there is never a
        // warning.
        ModelSettings? model    = Attachments.HasImages ? settings.FindModel(settings.SelectedModel) : null;
        // An unknown model counts as one that cannot read images, so the warning also appears for
        // a selection missing from the settings.
        return Attachments.HasImages && model is not { Images: true } ? string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ModelSeesNoImages, settings.SelectedModel.Model) : null;
    }

    /// <summary>
    /// Updates the warning and raises the ready change when the attachments change.
    /// </summary>
    private void OnAttachmentsChanged(object? _, System.ComponentModel.PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(AttachmentsViewModel.HasImages)) ImageWarning = FindImageWarning();
        // HasImages raises CanTake as well, since it changes the warning and through it CanTake.
        if (args.PropertyName is nameof(AttachmentsViewModel.HasItems) or nameof(AttachmentsViewModel.HasImages) or nameof(AttachmentsViewModel.IsReading)) OnPropertyChanged(nameof(CanTake));
    }

    /// <summary>
    /// Updates the warning when the selected model changes.
    /// </summary>
    private void OnConfigurationChanged(object? _, EventArgs __) => ImageWarning = FindImageWarning();
}
