namespace Prisarix.AgentChat.Palette;

using Avalonia.Controls;

/// <summary>
/// The named controls of <see cref="ChatView"/>. The view has no markup: <see cref="BuildLayout"/> builds its tree
/// in code and registers these controls in its name scope, and <see cref="InitializeComponent"/> takes them from
/// there, as the generated part of a markup view would.
/// </summary>
internal sealed partial class ChatView
{
    internal Border Composer = null!;
    internal ModelPickerView PickerView = null!;
    internal TextBox QuestionBox = null!;
    internal Button AttachButton = null!;
    internal Button ModelButton = null!;
    internal Button ContextButton = null!;
    internal Button SendButton = null!;
    internal Button QueueButton = null!;
    internal Button StopButton = null!;

    /// <summary>Builds the control tree and finds its named controls</summary>
    private void InitializeComponent()
    {
        BuildLayout();

        var scope = NameScope.GetNameScope(this)
            ?? throw new InvalidOperationException("The chat view's layout registered no name scope.");

        Composer = Find<Border>(scope, nameof(Composer));
        PickerView = Find<ModelPickerView>(scope, nameof(PickerView));
        QuestionBox = Find<TextBox>(scope, nameof(QuestionBox));
        AttachButton = Find<Button>(scope, nameof(AttachButton));
        ModelButton = Find<Button>(scope, nameof(ModelButton));
        ContextButton = Find<Button>(scope, nameof(ContextButton));
        SendButton = Find<Button>(scope, nameof(SendButton));
        QueueButton = Find<Button>(scope, nameof(QueueButton));
        StopButton = Find<Button>(scope, nameof(StopButton));
    }

    private static T Find<T>(INameScope scope, string name)
        where T : class
        => scope.Find(name) as T
            ?? throw new InvalidOperationException($"The chat view's layout has no {typeof(T).Name} named '{name}'.");
}
