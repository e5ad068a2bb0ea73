/*
 * Builds, in code, a settings card that asks for a key and extra field values, laid out as a
 * vertical stack of title, key input, field list, hint, error and buttons. Its bindings set no
 * source, so they resolve against whatever data context the card inherits where it is placed:
 * Title, RequiresKey, Key, Fields, Hint, Error and SaveCommand. Only the settings button reaches
 * outside that context, to the enclosing ChatView.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using HostMgd;
using Prisarix.AgentChat.Core;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Presentation.Settings;
using Prisarix.Common.Guard;
using NETWORKLIST;
namespace Prisarix.AgentChat.Palette;

internal sealed partial class ChatView : UserControl
{
    public ChatView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns the root Border; the card's contents are reached through its Child stack panel.
    /// </summary>
    private static Control BuildKeySetupCard()
    {
        var card = new Border();
        card.Classes.Add("card");

        var content = new StackPanel { Spacing = 4 };
        card.Child = content;

        var title = new TextBlock
        {
            Margin = new Thickness(0, 0, 0, 2),
            TextWrapping = TextWrapping.Wrap
        };
        title.Classes.Add("title");
        title.Bind(TextBlock.TextProperty, new Binding("Title"));
        content.Children.Add(title);

        var keyLabel = new TextBlock { Text = Strings.KeyLabel };
        keyLabel.Classes.Add("caption");
        // The label and the input below both follow RequiresKey, so they appear and disappear
        // together.
        keyLabel.Bind(Visual.IsVisibleProperty, new Binding("RequiresKey"));
        content.Children.Add(keyLabel);

        var keyInput = new TextBox
        {
            PasswordChar = '•',
            Watermark = Strings.KeyHint
        };
        keyInput.Bind(TextBox.TextProperty, new Binding("Key"));
        keyInput.Bind(Visual.IsVisibleProperty, new Binding("RequiresKey"));
        var saveOnEnter = new KeyBinding { Gesture = KeyGesture.Parse("Enter") };
        // A KeyBinding has no data context of its own, so the command is read through the text
        // box's DataContext; Enter then runs the same SaveCommand as the Save button.
        saveOnEnter.Bind(KeyBinding.CommandProperty, new Binding("DataContext.SaveCommand") { Source = keyInput });
        keyInput.KeyBindings.Add(saveOnEnter);
        content.Children.Add(keyInput);

        var fields = new ItemsControl
        {
            ItemsPanel = new FuncTemplate<Panel?>(() => new StackPanel { Spacing = 4 }),
            ItemTemplate = new FuncDataTemplate<FieldInputViewModel>((_, _) => BuildFieldInput())
        };
        fields.Bind(ItemsControl.ItemsSourceProperty, new Binding("Fields"));
        content.Children.Add(fields);

        var hint = new TextBlock { TextWrapping = TextWrapping.Wrap };
        hint.Classes.Add("caption");
        hint.Bind(TextBlock.TextProperty, new Binding("Hint"));
        // IsNotNull hides the hint only when Hint is null; an empty string still leaves it
        // visible.
        hint.Bind(Visual.IsVisibleProperty, new Binding("Hint") { Converter = ObjectConverters.IsNotNull });
        content.Children.Add(hint);

        var error = new TextBlock();
        error.Classes.Add("error");
        error.Bind(TextBlock.TextProperty, new Binding("Error"));
        error.Bind(Visual.IsVisibleProperty, new Binding("Error") { Converter = ObjectConverters.IsNotNull });
        content.Children.Add(error);

        var buttons = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Margin = new Thickness(0, 4, 0, 0),
            Spacing = 4
        };
        content.Children.Add(buttons);

        var save = new Button { Content = Strings.Save };
        save.Classes.Add("accent");
        save.Bind(Button.CommandProperty, new Binding("SaveCommand"));
        buttons.Children.Add(save);

        var setupAll = new Button { Content = Strings.SetupAllSettings };
        // The command comes from the ancestor ChatView's DataContext, not the card's, and a null
        // fallback leaves the button without a command when no such ancestor resolves.
        setupAll.Bind(Button.CommandProperty, new Binding("DataContext.OpenSettingsCommand")
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(ChatView) },
            FallbackValue = null
        });
        buttons.Children.Add(setupAll);

        return card;
    }
}
