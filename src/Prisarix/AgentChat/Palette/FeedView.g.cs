using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Media;

namespace Prisarix.AgentChat.Palette
{
    internal sealed partial class FeedView : UserControl
    {
        private partial class XamlClosure_3
        {
            public static object Build_9(System.IServiceProvider e)
            {
                var root = new Panel();

                var sendingMark = new TextBlock();
                root.Children.Add(sendingMark);
                sendingMark.Classes.Add("muted");
                sendingMark.Text = "…";
                sendingMark.Bind(Visual.IsVisibleProperty, new Binding("Sending"));

                var successMark = new TextBlock();
                root.Children.Add(successMark);
                successMark.Classes.Add("muted");
                successMark.Text = "✓";
                successMark.Bind(Visual.IsVisibleProperty, new Binding("Success"));

                var failedMark = new TextBlock();
                root.Children.Add(failedMark);
                failedMark.Classes.Add("failed");
                failedMark.Text = "✕";
                failedMark.Bind(Visual.IsVisibleProperty, new Binding("IsFailed"));

                var skippedMark = new TextBlock();
                root.Children.Add(skippedMark);
                skippedMark.Classes.Add("muted");
                skippedMark.Text = "–";
                skippedMark.Bind(Visual.IsVisibleProperty, new Binding("IsSkipped"));

                return root;
            }

            public static object Build_10(System.IServiceProvider e)
            {
                var root = new StackPanel();
                var nameScope = new NameScope();
                NameScope.SetNameScope(root, nameScope);

                var callLine = new ToggleButton();
                root.Children.Add(callLine);
                callLine.Name = "CallLine";
                nameScope.Register("CallLine", callLine);
                callLine.Classes.Add("command-line");
                callLine.Bind(ToolTip.TipProperty, new Binding("Agent.Name"));
                callLine.Bind(InputElement.IsEnabledProperty, new Binding("ShortText") { Converter = StringConverters.IsNotNullOrEmpty });

                var lineGrid = new Grid();
                callLine.Content = lineGrid;
                lineGrid.ColumnDefinitions = new ColumnDefinitions("Auto,Auto,*,Auto");

                var prompt = new TextBlock();
                lineGrid.Children.Add(prompt);
                prompt.Classes.Add("mono");
                prompt.Classes.Add("prompt");
                prompt.Text = "›";

                var title = new TextBlock();
                lineGrid.Children.Add(title);
                Grid.SetColumn(title, 1);
                title.Margin = new Thickness(6, 0, 0, 0);
                title.Classes.Add("mono");
                title.Classes.Add("title");
                title.Bind(TextBlock.TextProperty, new Binding("Title"));

                var destination = new TextBlock();
                lineGrid.Children.Add(destination);
                Grid.SetColumn(destination, 2);
                destination.Margin = new Thickness(6, 0, 6, 0);
                destination.Classes.Add("mono");
                destination.Classes.Add("muted");
                destination.TextTrimming = TextTrimming.CharacterEllipsis;
                destination.Bind(TextBlock.TextProperty, new Binding("Destination"));

                var agent = new ContentControl();
                lineGrid.Children.Add(agent);
                Grid.SetColumn(agent, 3);
                agent.Bind(ContentControl.ContentProperty, new Binding("Agent"));

                var result = new SelectableTextBlock();
                root.Children.Add(result);
                result.Classes.Add("mono");
                result.Classes.Add("result");
                result.TextWrapping = TextWrapping.Wrap;
                result.Bind(TextBlock.TextProperty, new Binding("ShortText"));
                result.Bind(Visual.IsVisibleProperty, new Binding(nameof(ToggleButton.IsChecked)) { Source = callLine });

                return root;
            }
        }
    }
}
