/*
 * Builds the feed's items panel and item templates in code. The answer item stacks rendered
 * markdown and selectable plain text, showing one by IsMarkdown. The status item shows a title, a
 * three-dot thinking indicator and an optional detail line. Item bindings use each item's own data
 * context, while the markdown link and failure commands come from the DataContext of the enclosing
 * FeedView.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class FeedView : UserControl
{
    private static Control BuildItemsPanel()
    {
        var panel = new StackPanel();
        // Template priority lets a local value set on the panel override this spacing.
        panel.SetValue(StackPanel.SpacingProperty, 6.0, BindingPriority.Template);
        return panel;
    }

    private static Control BuildAnswerItem()
    {
        var root = new Panel();

        var markdown = new AnswerMarkdown();
        root.Children.Add(markdown);
        // Both children share one Panel cell, and visibility is bound to IsMarkdown and to its
        // negation, so exactly one of them shows.
        markdown.Bind(Visual.IsVisibleProperty, new Binding("IsMarkdown"));
        markdown.Bind(AnswerMarkdown.LinkCommandProperty, FromFeedView("DataContext.OpenLinkCommand"));
        markdown.Bind(AnswerMarkdown.FailedCommandProperty, FromFeedView("DataContext.MarkdownFailedCommand"));
        markdown.Bind(AnswerMarkdown.AnswerProperty, new Binding("Answer"));

        var plainText = new SelectableTextBlock();
        root.Children.Add(plainText);
        plainText.TextWrapping = TextWrapping.Wrap;
        plainText.Bind(TextBlock.TextProperty, new Binding("Text"));
        plainText.Bind(Visual.IsVisibleProperty, new Binding("!IsMarkdown"));

        return root;
    }

    private static Control BuildStatusItem()
    {
        var root = new StackPanel();
        root.Spacing = 2;

        var header = new StackPanel();
        root.Children.Add(header);
        header.Orientation = Orientation.Horizontal;
        header.Spacing = 5;

        var caption = new TextBlock();
        header.Children.Add(caption);
        caption.Classes.Add("caption");
        caption.Bind(TextBlock.TextProperty, new Binding("Title"));

        var thinking = new StackPanel();
        header.Children.Add(thinking);
        thinking.Classes.Add("thinking");
        // The "active" class follows IsThinking, so styles can target the indicator only while it
        // is thinking.
        thinking.BindClass("active", new Binding("IsThinking"), null);
        thinking.Bind(Visual.IsVisibleProperty, new Binding("IsThinking"));
        thinking.Children.Add(new Ellipse());
        thinking.Children.Add(new Ellipse());
        thinking.Children.Add(new Ellipse());

        var detail = new SelectableTextBlock();
        root.Children.Add(detail);
        detail.Classes.Add("muted");
        detail.TextWrapping = TextWrapping.Wrap;
        detail.Bind(TextBlock.TextProperty, new Binding("Detail"));
        // An empty or null Detail hides this block, so no blank row appears under the header.
        detail.Bind(Visual.IsVisibleProperty, new Binding("Detail") { Converter = StringConverters.IsNotNullOrEmpty });

        return root;
    }

    /// <summary>
    /// With no FeedView ancestor or an unresolved path, the target gets null instead of a binding
    /// error value.
    /// </summary>
    private static Binding FromFeedView(string path) => new Binding(path)
    {
        RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(FeedView) },
        FallbackValue = null,
    };
}
