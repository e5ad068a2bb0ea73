/*
 * Builds the view for a confirmation entry in the feed, with two alternate layouts bound to the
 * same item's properties. While IsPending is true, a card shows a fixed heading, the item's title
 * and details, and Allow and Deny buttons wired to the item's commands. Once IsPending turns
 * false, a one-line summary of title and status replaces it.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Styling;
using Markdown.Avalonia;

using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class FeedView : UserControl
{
    /// <summary>
    /// Each call builds a new control tree with no data context of its own, so every binding
    /// resolves against the DataContext the returned control inherits.
    /// </summary>
    private static Control BuildConfirmationItem()
    {
        // A Panel places its children in the same cell, and the two children's visibility is bound
        // to opposite values of IsPending, so one of them shows at a time.
        var root = new Panel();

        var card = new Border();
        card.Classes.Add("card");
        card.Classes.Add("danger");
        card.Bind(Visual.IsVisibleProperty, new Binding("IsPending"));
        root.Children.Add(card);

        var body = new StackPanel { Spacing = 6d };
        card.Child = body;

        var header = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            Text = Strings.ConfirmTitle,
        };
        header.Classes.Add("title");
        body.Children.Add(header);

        // SelectableTextBlock lets the user select and copy the title and details.
        var title = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
        title.Classes.Add("title");
        title.Bind(TextBlock.TextProperty, new Binding("Title"));
        body.Children.Add(title);

        var details = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
        details.Classes.Add("mono");
        details.Bind(TextBlock.TextProperty, new Binding("Details"));
        body.Children.Add(details);

        var buttons = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 4d,
        };
        body.Children.Add(buttons);

        var allow = new Button { Content = Strings.ConfirmAllow };
        allow.Classes.Add("danger");
        // The button invokes whatever command the item exposes, so the allow decision itself is
        // made there.
        allow.Bind(Button.CommandProperty, new Binding("AllowCommand"));
        buttons.Children.Add(allow);

        var deny = new Button { Content = Strings.ConfirmDeny };
        deny.Bind(Button.CommandProperty, new Binding("DenyCommand"));
        buttons.Children.Add(deny);

        var summary = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 6d,
        };
        // The leading "!" negates the bound value, so the summary appears when the card hides.
        summary.Bind(Visual.IsVisibleProperty, new Binding("!IsPending"));
        root.Children.Add(summary);

        var summaryTitle = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        summaryTitle.Classes.Add("caption");
        summaryTitle.Classes.Add("title");
        summaryTitle.Bind(TextBlock.TextProperty, new Binding("Title"));
        summary.Children.Add(summaryTitle);

        var status = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        status.Classes.Add("caption");
        status.Bind(TextBlock.TextProperty, new Binding("Status"));
        summary.Children.Add(status);

        return root;
    }
}
