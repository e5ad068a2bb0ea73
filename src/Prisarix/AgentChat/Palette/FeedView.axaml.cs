using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Presentation.Feed;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class FeedView : UserControl
{
   [GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.6.0")]
   internal ScrollViewer Scroller;

   private bool _isAtEnd = true;

   public FeedView()
   {
      InitializeComponent();

      Scroller.ScrollChanged += OnScrollChanged;
      DataContextChanged += OnDataContextChanged;
   }

   private void OnScrollChanged(object e, ScrollChangedEventArgs args)
   {
      var isAtEnd = Scroller.Offset.Y + Scroller.Viewport.Height >= Scroller.Extent.Height - 1;
      if (args.OffsetDelta.Y < 0)
         _isAtEnd = isAtEnd;
      else if (args.OffsetDelta.Y > 0)
         _isAtEnd |= isAtEnd;

      if (_isAtEnd)
      {
         if (args.ExtentDelta.Y > 0 || args.ViewportDelta.Y < 0)
            Scroller.ScrollToEnd();
      }
   }

   private void OnDataContextChanged(object e, EventArgs _)
   {
      _isAtEnd = true;
      Scroller.ScrollToEnd();
   }

   private void BuildLayout()
   {
      var nameScope = new NameScope();

      DataTemplates.Add(new FuncDataTemplate<QuestionViewModel>((_, _) => BuildQuestionView()));

      var feedItems = new ItemsControl
      {
         Margin = new Thickness(8, 8, 8, 8),
         ItemsPanel = new FuncTemplate<Panel?>(BuildFeedItemsPanel)
      };
      feedItems.Bind(ItemsControl.ItemsSourceProperty, new Binding("Items"));
      feedItems.DataTemplates.Add(new FuncDataTemplate<AnswerTextViewModel>((_, _) => BuildAnswerTextView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<ThinkingViewModel>((_, _) => BuildThinkingView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<ToolCallState>((_, _) => BuildToolCallStateView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<ToolCallViewModel>((_, _) => BuildToolCallView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<ToolCallGroupViewModel>((_, _) => BuildToolCallGroupView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<NoticeViewModel>((_, _) => BuildNoticeView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<SummaryViewModel>((_, _) => BuildSummaryView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<UsageViewModel>((_, _) => BuildUsageView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<ConfirmationViewModel>((_, _) => BuildConfirmationView()));
      feedItems.DataTemplates.Add(new FuncDataTemplate<CallLimitViewModel>((_, _) => BuildCallLimitView()));

      var waitingItems = new ItemsControl
      {
         ItemsPanel = new FuncTemplate<Panel?>(BuildWaitingItemsPanel)
      };
      waitingItems.Classes.Add("waiting");
      waitingItems.Bind(ItemsControl.ItemsSourceProperty, new Binding("Waiting.Items"));

      var waitingCaption = new TextBlock
      {
         Margin = new Thickness(10, 4, 0, 0),
         Text = Strings.WaitingHint
      };
      waitingCaption.Classes.Add("caption");

      var waiting = new StackPanel
      {
         Margin = new Thickness(8, 0, 8, 8),
         Children = { waitingItems, waitingCaption }
      };
      waiting.Bind(IsVisibleProperty, new Binding("Waiting.HasItems"));

      var scroller = new ScrollViewer
      {
         Name = "Scroller",
         HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
         Content = new StackPanel
         {
            Children = { feedItems, waiting }
         }
      };
      nameScope.Register("Scroller", scroller);

      var emptyHint = new TextBlock
      {
         Text = Strings.EmptyConversation
      };
      emptyHint.Classes.Add("hint");
      emptyHint.Bind(IsVisibleProperty, new Binding("IsEmpty"));

      Content = new Panel
      {
         Children = { scroller, emptyHint }
      };

      NameScope.SetNameScope(this, nameScope);
      nameScope.Complete();
   }

   #region Auto-generated

   [GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.6.0")]
   [ExcludeFromCodeCoverage]
   public void InitializeComponent(bool loadXaml = true)
   {
      if (loadXaml)
      {
         BuildLayout();
      }

      var elementNameScope = this.FindNameScope();
      Scroller = (elementNameScope?.Find<ScrollViewer>("Scroller"));
   }

   #endregion
}
