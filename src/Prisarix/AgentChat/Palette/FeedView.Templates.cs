using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Presentation.Feed;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// The item views of <see cref="FeedView"/>, built in code like its layout: one builder a kind of feed row, each
/// bound to the row it is given as data context. Style classes name the parts the palette's styles dress.
/// </summary>
internal sealed partial class FeedView
{
   private static Panel BuildFeedItemsPanel() => new StackPanel { Spacing = 6 };

   private static Panel BuildWaitingItemsPanel() => new StackPanel { Spacing = 4 };

   /// <summary>A question of the user: its text, the names of the attached files and the thumbnails of its images.</summary>
   private static Control BuildQuestionView()
   {
      var root = new Border { HorizontalAlignment = HorizontalAlignment.Right };
      root.Classes.Add("question");

      var panel = new StackPanel { Spacing = 4 };
      root.Child = panel;

      var text = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      text.Bind(TextBlock.TextProperty, new Binding("Text"));
      text.Bind(IsVisibleProperty, new Binding("HasText"));
      panel.Children.Add(text);

      var attachments = new ItemsControl();
      attachments.Bind(ItemsControl.ItemsSourceProperty, new Binding("Attachments"));
      attachments.ItemTemplate = new FuncDataTemplate<string>((_, _) =>
      {
         var name = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis };
         name.Classes.Add("caption");
         name.Bind(TextBlock.TextProperty, new Binding("."));
         return name;
      });
      panel.Children.Add(attachments);

      var images = new ItemsControl { ItemsPanel = new FuncTemplate<Panel?>(() => new WrapPanel()) };
      images.Bind(ItemsControl.ItemsSourceProperty, new Binding("Images"));
      images.ItemTemplate = new FuncDataTemplate<ImageViewModel>((_, _) =>
      {
         var button = new Button();
         button.Classes.Add("thumbnail");
         button.Bind(ToolTip.TipProperty, new Binding("Name"));
         button.Bind(Button.CommandProperty, FromFeedView("DataContext.OpenImageCommand"));
         button.Bind(Button.CommandParameterProperty, new Binding("."));
         var image = new Image();
         image.Classes.Add("thumbnail");
         RenderOptions.SetBitmapInterpolationMode(image, Avalonia.Media.Imaging.BitmapInterpolationMode.HighQuality);
         image.Bind(Image.SourceProperty, new Binding("Thumbnail") { Converter = ThumbnailConverter.Instance });
         button.Content = image;
         return button;
      });
      panel.Children.Add(images);

      return root;
   }

   /// <summary>
   /// The text of an answer as it streams in. Markdown is shown as its source text: the markdown control of the palette
   /// needs Markdown.Avalonia, which is not served for Avalonia 11.
   /// </summary>
   private static Control BuildAnswerTextView()
   {
      var text = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      text.Classes.Add("answer");
      text.Bind(TextBlock.TextProperty, new Binding("Text"));
      return text;
   }

   /// <summary>The model's thinking: its title, with dots while it runs, over the thought text.</summary>
   private static Control BuildThinkingView()
   {
      var root = new StackPanel { Spacing = 2 };
      root.Classes.Add("thinking");

      var header = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 5 };
      root.Children.Add(header);

      var title = new TextBlock();
      title.Classes.Add("caption");
      title.Bind(TextBlock.TextProperty, new Binding("Title"));
      header.Children.Add(title);

      var dots = new StackPanel { Orientation = Orientation.Horizontal };
      dots.Classes.Add("thinking");
      dots.BindClass("active", new Binding("IsActive"), null);
      dots.Bind(IsVisibleProperty, new Binding("IsActive"));
      dots.Children.Add(new Avalonia.Controls.Shapes.Ellipse());
      dots.Children.Add(new Avalonia.Controls.Shapes.Ellipse());
      dots.Children.Add(new Avalonia.Controls.Shapes.Ellipse());
      header.Children.Add(dots);

      var text = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      text.Classes.Add("muted");
      text.Bind(TextBlock.TextProperty, new Binding("Text"));
      text.Bind(IsVisibleProperty, new Binding("Text") { Converter = StringConverters.IsNotNullOrEmpty });
      root.Children.Add(text);

      return root;
   }

   /// <summary>The state of a tool call: its text, with a style class for running, succeeded, failed or not run.</summary>
   private static Control BuildToolCallStateView()
   {
      var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
      text.Classes.Add("state");
      text.BindClass("running", new Binding("IsRunning"), null);
      text.BindClass("succeeded", new Binding("IsSucceeded"), null);
      text.BindClass("failed", new Binding("IsFailed"), null);
      text.BindClass("not-run", new Binding("IsNotRun"), null);
      text.Bind(TextBlock.TextProperty, new Binding("Text"));
      return text;
   }

   /// <summary>One tool call: a line with its name and state that opens on its arguments and result.</summary>
   private static Control BuildToolCallView()
   {
      var root = new StackPanel();
      root.Classes.Add("tool-call");

      var line = new ToggleButton { HorizontalAlignment = HorizontalAlignment.Stretch };
      line.Classes.Add("command-line");
      var lineGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto") };
      var name = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis };
      name.Classes.Add("mono");
      name.Bind(TextBlock.TextProperty, new Binding("Name"));
      lineGrid.Children.Add(name);
      var state = new ContentControl { Margin = new Thickness(6, 0, 0, 0) };
      Grid.SetColumn(state, 1);
      state.Bind(ContentProperty, new Binding("State"));
      lineGrid.Children.Add(state);
      line.Content = lineGrid;
      root.Children.Add(line);

      var details = new StackPanel { Spacing = 2 };
      details.Bind(IsVisibleProperty, new Binding(nameof(ToggleButton.IsChecked)) { Source = line });
      var arguments = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      arguments.Classes.Add("mono");
      arguments.Bind(TextBlock.TextProperty, new Binding("Arguments"));
      details.Children.Add(arguments);
      var result = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      result.Classes.Add("mono");
      result.Classes.Add("result");
      result.Bind(TextBlock.TextProperty, new Binding("Result"));
      result.Bind(IsVisibleProperty, new Binding("Result") { Converter = StringConverters.IsNotNullOrEmpty });
      details.Children.Add(result);
      root.Children.Add(details);

      return root;
   }

   /// <summary>A group of tool calls: its title, state and running action, opening on the list of its actions.</summary>
   private static Control BuildToolCallGroupView()
   {
      var root = new StackPanel();
      root.Classes.Add("tool-group");

      var line = new ToggleButton { HorizontalAlignment = HorizontalAlignment.Stretch };
      line.Classes.Add("command-line");
      var lineGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto") };
      var title = new TextBlock();
      title.Bind(TextBlock.TextProperty, new Binding("Title"));
      lineGrid.Children.Add(title);
      var current = new TextBlock { Margin = new Thickness(6, 0, 6, 0), TextTrimming = TextTrimming.CharacterEllipsis };
      Grid.SetColumn(current, 1);
      current.Classes.Add("muted");
      current.Bind(TextBlock.TextProperty, new Binding("CurrentAction"));
      lineGrid.Children.Add(current);
      var state = new ContentControl();
      Grid.SetColumn(state, 2);
      state.Bind(ContentProperty, new Binding("State"));
      lineGrid.Children.Add(state);
      line.Content = lineGrid;
      root.Children.Add(line);

      var actions = new ItemsControl { Margin = new Thickness(12, 2, 0, 0) };
      actions.Bind(IsVisibleProperty, new Binding(nameof(ToggleButton.IsChecked)) { Source = line });
      actions.Bind(ItemsControl.ItemsSourceProperty, new Binding("Actions"));
      actions.ItemTemplate = new FuncDataTemplate<ToolAction>((_, _) =>
      {
         var row = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto") };
         var text = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis };
         text.Classes.Add("mono");
         text.Bind(TextBlock.TextProperty, new Binding("Text"));
         row.Children.Add(text);
         var actionState = new ContentControl { Margin = new Thickness(6, 0, 0, 0) };
         Grid.SetColumn(actionState, 1);
         actionState.Bind(ContentProperty, new Binding("State"));
         row.Children.Add(actionState);
         return row;
      });
      root.Children.Add(actions);

      return root;
   }

   /// <summary>A notice of the conversation: a title and a detail, marked as a problem where it is one.</summary>
   private static Control BuildNoticeView()
   {
      var root = new StackPanel { Spacing = 2 };
      root.Classes.Add("notice");
      root.BindClass("problem", new Binding("IsProblem"), null);

      var title = new TextBlock { TextWrapping = TextWrapping.Wrap };
      title.Classes.Add("caption");
      title.Bind(TextBlock.TextProperty, new Binding("Title"));
      root.Children.Add(title);

      var detail = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      detail.Classes.Add("muted");
      detail.Bind(TextBlock.TextProperty, new Binding("Detail"));
      detail.Bind(IsVisibleProperty, new Binding("Detail") { Converter = StringConverters.IsNotNullOrEmpty });
      root.Children.Add(detail);

      return root;
   }

   /// <summary>The summary that took the place of the earlier conversation, opening on its text.</summary>
   private static Control BuildSummaryView()
   {
      var root = new StackPanel();
      root.Classes.Add("summary");

      var line = new ToggleButton { Content = Strings.SummaryTitle, HorizontalAlignment = HorizontalAlignment.Stretch };
      line.Classes.Add("command-line");
      root.Children.Add(line);

      var text = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      text.Classes.Add("muted");
      text.Bind(TextBlock.TextProperty, new Binding("Text"));
      text.Bind(IsVisibleProperty, new Binding(nameof(ToggleButton.IsChecked)) { Source = line });
      root.Children.Add(text);

      return root;
   }

   /// <summary>The token usage of an answer.</summary>
   private static Control BuildUsageView()
   {
      var text = new TextBlock { HorizontalAlignment = HorizontalAlignment.Right };
      text.Classes.Add("caption");
      text.Bind(TextBlock.TextProperty, new Binding("Text"));
      return text;
   }

   /// <summary>The question whether a tool may run: the tool and its arguments, the two buttons, then the outcome.</summary>
   private static Control BuildConfirmationView()
   {
      var root = new Border();
      root.Classes.Add("warning");
      var panel = new StackPanel { Spacing = 4 };
      root.Child = panel;

      var title = new TextBlock { Text = Strings.ConfirmTitle, TextWrapping = TextWrapping.Wrap };
      title.Classes.Add("title");
      panel.Children.Add(title);

      var tool = new TextBlock();
      tool.Classes.Add("mono");
      tool.Bind(TextBlock.TextProperty, new Binding("ToolName"));
      panel.Children.Add(tool);

      var arguments = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
      arguments.Classes.Add("mono");
      arguments.Bind(TextBlock.TextProperty, new Binding("Arguments"));
      panel.Children.Add(arguments);

      panel.Children.Add(BuildAnswerButtons(Strings.ConfirmAllow, Strings.ConfirmDeny));
      panel.Children.Add(BuildOutcome());
      return root;
   }

   /// <summary>The question whether the answer may go on past the limit of tool calls, with its two buttons and outcome.</summary>
   private static Control BuildCallLimitView()
   {
      var root = new Border();
      root.Classes.Add("warning");
      var panel = new StackPanel { Spacing = 4 };
      root.Child = panel;

      var text = new TextBlock { TextWrapping = TextWrapping.Wrap };
      text.Bind(TextBlock.TextProperty, new Binding("Text"));
      panel.Children.Add(text);

      panel.Children.Add(BuildAnswerButtons(Strings.CallLimitContinue, Strings.CallLimitStop));
      panel.Children.Add(BuildOutcome());
      return root;
   }

   /// <summary>The accept and decline buttons of a question of the feed, shown while it waits.</summary>
   private static Control BuildAnswerButtons(string accept, string decline)
   {
      var buttons = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };
      buttons.Bind(IsVisibleProperty, new Binding("IsWaiting"));

      var acceptButton = new Button { Content = accept };
      acceptButton.Classes.Add("accent");
      acceptButton.Bind(Button.CommandProperty, new Binding("AcceptCommand"));
      buttons.Children.Add(acceptButton);

      var declineButton = new Button { Content = decline };
      declineButton.Bind(Button.CommandProperty, new Binding("DeclineCommand"));
      buttons.Children.Add(declineButton);

      return buttons;
   }

   /// <summary>The outcome of a question of the feed, in the place of its buttons once answered.</summary>
   private static Control BuildOutcome()
   {
      var outcome = new TextBlock { TextWrapping = TextWrapping.Wrap };
      outcome.Classes.Add("caption");
      outcome.Bind(TextBlock.TextProperty, new Binding("Outcome"));
      outcome.Bind(IsVisibleProperty, new Binding("Outcome") { Converter = ObjectConverters.IsNotNull });
      return outcome;
   }

   /// <summary>
   /// Item templates get the feed row as data context, so the feed's commands are read from the enclosing FeedView's
   /// data context instead.
   /// </summary>
   private static Binding FromFeedView(string path) => new Binding(path)
   {
      RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(FeedView) },
      FallbackValue = null,
   };
}
