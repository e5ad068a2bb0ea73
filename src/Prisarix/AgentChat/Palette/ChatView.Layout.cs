/*
 * Builds the whole chat panel in code. Most controls take their text, visibility, enabled state or
 * command from binding paths on the DataContext view model instead of keeping state themselves. A
 * DockPanel root holds a header docked at the top and a bottom stack of notices, warnings, the
 * setup prompt and the composer. The conversation body is added last and fills the rest. Controls
 * that must be found by name are registered in one NameScope, which is attached to the view and
 * completed only after the tree is assigned to Content. Setup and feed view models are rendered
 * through data templates registered on the view.
 */
using Avalonia;
using Avalonia.Automation;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Presentation.Attachments;
using Prisarix.AgentChat.Presentation.Feed;
using Prisarix.AgentChat.Presentation.Settings;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class ChatView : UserControl
{
	private void BuildLayout()
	{
		// Binds the icon geometry as a dynamic resource rather than reading it once, so the icon
		// follows a later change to the resource under that key.
		static PathIcon Icon(string resourceKey)
		{
			var icon = new PathIcon();
			icon.Bind(PathIcon.DataProperty, new DynamicResourceExtension(resourceKey));
			return icon;
		}

		// Collects the names registered while the tree is built. It is not attached to the view
		// until the end of the method.
		var scope = new NameScope();

		// Lets drag-and-drop events fire over the whole view, not just one child control.
		DragDrop.SetAllowDrop(this, true);
		// These templates apply wherever a view model of that type becomes Content below, such as
		// the Setup prompt and the Feed host. Each use calls the builder and gets a fresh control
		// tree.
		DataTemplates.Add(new FuncDataTemplate<ProviderSetupViewModel>((_, _) => BuildProviderSetupTemplate()));
		DataTemplates.Add(new FuncDataTemplate<FeedViewModel>((_, _) => BuildFeedTemplate()));

		// DockPanel fills the remaining space with its last child, so the order of adding matters:
		// header and bottom area are docked first, and the undocked body must be added last.
		var root = new DockPanel();
		// While the settings window is open, the whole panel is disabled. This includes the composer
		// and toolbar, so input cannot reach them behind the settings window.
		root.Bind(InputElement.IsEnabledProperty, new Binding("!SettingsWindow.IsOpen"));

		// Header line
		var header = new TextBlock
		{
			Margin = new Thickness(10, 6, 10, 4),
			TextTrimming = TextTrimming.CharacterEllipsis
		};
		DockPanel.SetDock(header, Dock.Top);
		header.Classes.Add("caption");
		header.Bind(TextBlock.TextProperty, new Binding("ProjectTitle"));
		// The project title line only appears once a conversation exists.
		header.Bind(IsVisibleProperty, new Binding("HasConversation"));
		root.Children.Add(header);

		// Bottom area
		var bottom = new StackPanel { Margin = new Thickness(8, 4, 8, 8), Spacing = 6 };
		// The bottom stack lays out top to bottom in the order added: status, settings warning,
		// setup prompt, attachment problem, image warning, then the composer.
		DockPanel.SetDock(bottom, Dock.Bottom);
		root.Children.Add(bottom);

		var notice = new TextBlock { TextWrapping = TextWrapping.Wrap };
		notice.Classes.Add("caption");
		notice.Bind(TextBlock.TextProperty, new Binding("Status"));
		// Visibility depends only on null. An empty Status string still shows an empty caption
		// line.
		notice.Bind(IsVisibleProperty, new Binding("Status") { Converter = ObjectConverters.IsNotNull });
		bottom.Children.Add(notice);

		var errorBorder = new Border();
		errorBorder.Classes.Add("warning");
		// A null SettingsWarning hides the whole border. The text is selectable so the warning can
		// be copied.
		errorBorder.Bind(IsVisibleProperty, new Binding("SettingsWarning") { Converter = ObjectConverters.IsNotNull });
		var errorText = new SelectableTextBlock { TextWrapping = TextWrapping.Wrap };
		errorText.Bind(TextBlock.TextProperty, new Binding("SettingsWarning"));
		errorBorder.Child = errorText;
		bottom.Children.Add(errorBorder);

		var prompt = new ContentControl();
		prompt.Bind(ContentControl.ContentProperty, new Binding("Setup"));
		// The prompt only takes space when Setup is non-null. Its content is drawn through the
		// provider setup template registered above.
		prompt.Bind(IsVisibleProperty, new Binding("Setup") { Converter = ObjectConverters.IsNotNull });
		bottom.Children.Add(prompt);

		var attachmentStatus = new TextBlock { TextWrapping = TextWrapping.Wrap };
		attachmentStatus.Classes.Add("caption");
		attachmentStatus.Bind(TextBlock.TextProperty, new Binding("Composer.Attachments.Problem"));
		attachmentStatus.Bind(IsVisibleProperty, new Binding("Composer.Attachments.Problem") { Converter = ObjectConverters.IsNotNull });
		bottom.Children.Add(attachmentStatus);

		var composerWarning = new Border();
		composerWarning.Classes.Add("warning");
		composerWarning.Bind(IsVisibleProperty, new Binding("Composer.ImageWarning") { Converter = ObjectConverters.IsNotNull });
		var composerWarningText = new TextBlock { TextWrapping = TextWrapping.Wrap };
		composerWarningText.Bind(TextBlock.TextProperty, new Binding("Composer.ImageWarning"));
		composerWarning.Child = composerWarningText;
		bottom.Children.Add(composerWarning);

		// Composer
		var composer = new Border { Name = "Composer" };
		// Setting Name alone does not add the control to the scope built here. The Register call
		// is what makes the name resolvable through it, and each named control below follows the
		// same pattern.
		scope.Register("Composer", composer);
		composer.Classes.Add("composer");
		bottom.Children.Add(composer);

		// Opens above the anchor, aligned to its left edge and lifted 4 pixels. With pass-through
		// set, a click outside that dismisses the flyout also reaches the control under it.
		var pickerFlyout = new Flyout
		{
			Placement = PlacementMode.TopEdgeAlignedLeft,
			VerticalOffset = -4,
			ShowMode = FlyoutShowMode.Standard,
			OverlayDismissEventPassThrough = true
		};
		pickerFlyout.FlyoutPresenterClasses.Add("picker");
		var pickerView = new ModelPickerView { Name = "PickerView" };
		scope.Register("PickerView", pickerView);
		// The picker view works against the Picker sub-model rather than the chat view model.
		pickerView.Bind(DataContextProperty, new Binding("Picker"));
		pickerFlyout.Content = pickerView;
		// The flyout is attached to the composer border rather than to the model button, so a
		// shown attached flyout lines up with the composer's left edge. It only opens when shown
		// for the composer through FlyoutBase.
		FlyoutBase.SetAttachedFlyout(composer, pickerFlyout);

		var composerPanel = new StackPanel();
		composer.Child = composerPanel;

		var attachments = new ItemsControl { Margin = new Thickness(6, 6, 6, 0) };
		attachments.Bind(ItemsControl.ItemsSourceProperty, new Binding("Composer.Attachments.Items"));
		// The strip hides while the list is empty.
		attachments.Bind(IsVisibleProperty, new Binding("Composer.Attachments.HasItems"));
		// The template builds the panel that lays out the attachment items.
		attachments.ItemsPanel = new FuncTemplate<Panel>(BuildAttachmentsPanel);
		attachments.ItemTemplate = new FuncDataTemplate<AttachmentViewModel>((_, _) => BuildAttachmentTemplate());
		composerPanel.Children.Add(attachments);

		// Enter inserts a line break here. The box grows from 2 to 8 lines before it scrolls.
		var questionBox = new TextBox
		{
			Name = "QuestionBox",
			AcceptsReturn = true,
			TextWrapping = TextWrapping.Wrap,
			MinLines = 2,
			MaxLines = 8,
			Watermark = Strings.InputHint
		};
		scope.Register("QuestionBox", questionBox);
		questionBox.Bind(TextBox.TextProperty, new Binding("Composer.Input"));
		// CaretIndex is made two-way explicitly, so the view model can both read where the caret
		// is and move it.
		questionBox.Bind(TextBox.CaretIndexProperty, new Binding("Composer.CaretIndex") { Mode = BindingMode.TwoWay });
		// Typing is only possible with a conversation open. The root's binding also disables it
		// while settings are open.
		questionBox.Bind(InputElement.IsEnabledProperty, new Binding("HasConversation"));
		composerPanel.Children.Add(questionBox);

		// Columns: settings 0, attach 1, model chip 2 (the star column takes the spare width),
		// context usage 3, actions 4.
		var toolbar = new Grid
		{
			Margin = new Thickness(4),
			ColumnDefinitions = new ColumnDefinitions("Auto,Auto,*,Auto,Auto")
		};
		composerPanel.Children.Add(toolbar);

		// Settings
		var settingsButton = new Button();
		settingsButton.Classes.Add("square");
		settingsButton.Classes.Add("icon");
		settingsButton.Bind(Button.CommandProperty, new Binding("OpenSettingsCommand"));
		ToolTip.SetTip(settingsButton, Strings.Settings);
		AutomationProperties.SetName(settingsButton, Strings.Settings);
		settingsButton.Content = Icon("IconSettings");
		// The settings button sits in column 0 by default. Unlike attach, it has no
		// HasConversation binding, so settings stay reachable before any conversation exists.
		toolbar.Children.Add(settingsButton);

		// Attach
		var attachButton = new Button { Name = "AttachButton", Margin = new Thickness(2, 0, 0, 0) };
		scope.Register("AttachButton", attachButton);
		Grid.SetColumn(attachButton, 1);
		attachButton.Classes.Add("square");
		attachButton.Classes.Add("icon");
		attachButton.Bind(Button.CommandProperty, new Binding("Composer.Attachments.PickCommand"));
		attachButton.Bind(InputElement.IsEnabledProperty, new Binding("HasConversation"));
		ToolTip.SetTip(attachButton, Strings.Attach);
		AutomationProperties.SetName(attachButton, Strings.Attach);
		attachButton.Content = Icon("IconAttach");
		toolbar.Children.Add(attachButton);

		// Model
		var modelButton = new Button { Name = "ModelButton", Margin = new Thickness(2, 0, 0, 0) };
		scope.Register("ModelButton", modelButton);
		Grid.SetColumn(modelButton, 2);
		modelButton.Classes.Add("chip");
		// The chip is disabled while a reply runs. Its tooltip carries the full model name because
		// the inline name may be cut off.
		modelButton.Bind(InputElement.IsEnabledProperty, new Binding("!IsBusy"));
		modelButton.Bind(ToolTip.TipProperty, new Binding("Picker.Selected.Model"));
		AutomationProperties.SetName(modelButton, Strings.PickerModel);

		// Only the name column is star-sized, so a long name trims with an ellipsis while the
		// provider and chevron keep their width.
		var modelGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto,Auto") };
		var modelName = new TextBlock
		{
			VerticalAlignment = VerticalAlignment.Center,
			TextTrimming = TextTrimming.CharacterEllipsis
		};
		modelName.Bind(TextBlock.TextProperty, new Binding("Picker.Selected.Model"));
		modelGrid.Children.Add(modelName);

		var modelProvider = new TextBlock
		{
			Margin = new Thickness(6, 0, 0, 0),
			VerticalAlignment = VerticalAlignment.Center
		};
		Grid.SetColumn(modelProvider, 1);
		modelProvider.Classes.Add("caption");
		modelProvider.Bind(TextBlock.TextProperty, new Binding("Picker.Selected.Provider"));
		modelGrid.Children.Add(modelProvider);

		var chevron = Icon("IconChevronDown");
		Grid.SetColumn(chevron, 2);
		chevron.Classes.Add("chevron");
		chevron.Margin = new Thickness(8, 0, 0, 0);
		modelGrid.Children.Add(chevron);

		modelButton.Content = modelGrid;
		toolbar.Children.Add(modelButton);

		// Context usage
		var contextButton = new Button
		{
			Name = "ContextButton",
			Margin = new Thickness(4, 0, 0, 0),
			Height = 26,
			Padding = new Thickness(5, 0, 5, 0),
			Focusable = false
		};
		scope.Register("ContextButton", contextButton);
		Grid.SetColumn(contextButton, 3);
		contextButton.Classes.Add("icon");
		// Style classes follow the two flags. When both flags are true, both classes apply at
		// once.
		contextButton.BindClass("near", new Binding("Context.IsNearLimit"), null);
		contextButton.BindClass("full", new Binding("Context.IsFull"), null);
		// The usage button stays hidden until the usage is known.
		contextButton.Bind(IsVisibleProperty, new Binding("Context.IsKnown"));
		ToolTip.SetTip(contextButton, Strings.ContextHint);
		AutomationProperties.SetName(contextButton, Strings.ContextHint);

		// Placed above the button, right-aligned. The Transient mode opens it without taking
		// focus.
		var contextFlyout = new Flyout
		{
			Placement = PlacementMode.TopEdgeAlignedRight,
			ShowMode = FlyoutShowMode.Transient
		};
		// The panel mirrors the button's near and full classes, so styles inside the flyout, such
		// as the meter, can react to the same state.
		var contextPanel = new StackPanel { Width = 230 };
		contextPanel.BindClass("near", new Binding("Context.IsNearLimit"), null);
		contextPanel.BindClass("full", new Binding("Context.IsFull"), null);

		var contextTitle = new TextBlock { TextWrapping = TextWrapping.Wrap };
		contextTitle.Classes.Add("title");
		contextTitle.Bind(TextBlock.TextProperty, new Binding("Context.Title"));
		contextPanel.Children.Add(contextTitle);

		var contextDetails = new TextBlock { Margin = new Thickness(0, 4, 0, 0), TextWrapping = TextWrapping.Wrap };
		contextDetails.Classes.Add("caption");
		contextDetails.Bind(TextBlock.TextProperty, new Binding("Context.Detail"));
		contextPanel.Children.Add(contextDetails);

		// Maximum 1 matches the fractional Share and the default minimum is 0. For example, a
		// Share of 0.42 fills 42% of the bar.
		var meter = new ProgressBar { Margin = new Thickness(0, 8, 0, 0), Maximum = 1 };
		meter.Classes.Add("meter");
		// Share, 0 to 1, drives both the bar and the ring. The bar runs over the same range, and
		// the ring converts the value into a sweep angle.
		meter.Bind(RangeBase.ValueProperty, new Binding("Context.Share"));
		contextPanel.Children.Add(meter);

		var menuPanel = new StackPanel();
		// The menu and the confirmation panel are bound to opposite values of IsClearPending.
		// Exactly one of them is visible in the flyout at a time.
		menuPanel.Bind(IsVisibleProperty, new Binding("!IsClearPending"));

		var compactButton = new Button { Margin = new Thickness(0, 8, 0, 0) };
		compactButton.Classes.Add("menu");
		compactButton.Bind(Button.CommandProperty, new Binding("CompactCommand"));
		var compactContent = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
		compactContent.Children.Add(Icon("IconCompact"));
		compactContent.Children.Add(new TextBlock { Text = Strings.CompactNow });
		compactButton.Content = compactContent;
		menuPanel.Children.Add(compactButton);

		var clearButton = new Button { Margin = new Thickness(0, 2, 0, 0) };
		clearButton.Classes.Add("menu");
		clearButton.Bind(Button.CommandProperty, new Binding("ClearCommand"));
		var clearContent = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
		clearContent.Children.Add(Icon("IconClear"));
		clearContent.Children.Add(new TextBlock { Text = Strings.ClearConversation });
		clearButton.Content = clearContent;
		menuPanel.Children.Add(clearButton);

		contextPanel.Children.Add(menuPanel);

		// Shown instead of the menu while a clear is pending. Confirm and cancel each go through
		// their own command.
		var confirmPanel = new StackPanel { Margin = new Thickness(0, 10, 0, 0), Spacing = 6 };
		confirmPanel.Bind(IsVisibleProperty, new Binding("IsClearPending"));
		confirmPanel.Children.Add(new TextBlock { TextWrapping = TextWrapping.Wrap, Text = Strings.ClearQuestion });

		var confirmButtons = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };
		var confirmButton = new Button { Content = Strings.ClearConfirm };
		confirmButton.Classes.Add("danger");
		confirmButton.Bind(Button.CommandProperty, new Binding("ConfirmClearCommand"));
		confirmButtons.Children.Add(confirmButton);

		var cancelButton = new Button { Content = Strings.ClearCancel };
		cancelButton.Bind(Button.CommandProperty, new Binding("CancelClearCommand"));
		confirmButtons.Children.Add(cancelButton);

		confirmPanel.Children.Add(confirmButtons);
		contextPanel.Children.Add(confirmPanel);

		contextFlyout.Content = contextPanel;
		contextButton.Flyout = contextFlyout;

		var contextContent = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 5 };
		// The Panel stacks its children on top of each other. The 14x14 arc is drawn over a track
		// ellipse of the same size, so the sweep reads as progress around a full ring.
		var ring = new Panel { VerticalAlignment = VerticalAlignment.Center };
		var ringTrack = new Ellipse { Width = 14, Height = 14 };
		ringTrack.Classes.Add("ring-track");
		ring.Children.Add(ringTrack);

		var ringArc = new Arc { Width = 14, Height = 14 };
		ringArc.Classes.Add("ring");
		ringArc.Bind(Arc.SweepAngleProperty, new Binding("Context.Share") { Converter = ShareToAngleConverter.Instance });
		ring.Children.Add(ringArc);
		contextContent.Children.Add(ring);

		var contextLabel = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
		// Percent arrives as ready text. The label does no formatting of its own.
		contextLabel.Bind(TextBlock.TextProperty, new Binding("Context.Percent"));
		contextContent.Children.Add(contextLabel);

		contextButton.Content = contextContent;
		toolbar.Children.Add(contextButton);

		// Send, queue and stop
		var actions = new StackPanel
		{
			Orientation = Orientation.Horizontal,
			Margin = new Thickness(4, 0, 0, 0),
			Spacing = 4
		};
		Grid.SetColumn(actions, 4);

		var sendButton = new Button { Name = "SendButton" };
		scope.Register("SendButton", sendButton);
		sendButton.Classes.Add("square");
		sendButton.Classes.Add("accent");
		sendButton.Bind(Button.CommandProperty, new Binding("SendCommand"));
		// Send and stop bind to opposite values of IsBusy, so only one of them shows. Queue
		// follows CanQueue alone, so it can appear next to either. It shares the send icon,
		// tooltip and automation name.
		sendButton.Bind(IsVisibleProperty, new Binding("!IsBusy"));
		ToolTip.SetTip(sendButton, Strings.SendHint);
		AutomationProperties.SetName(sendButton, Strings.Send);
		sendButton.Content = Icon("IconSend");
		actions.Children.Add(sendButton);

		var queueButton = new Button { Name = "QueueButton" };
		scope.Register("QueueButton", queueButton);
		queueButton.Classes.Add("square");
		queueButton.Classes.Add("accent");
		queueButton.Bind(Button.CommandProperty, new Binding("QueueCommand"));
		queueButton.Bind(IsVisibleProperty, new Binding("CanQueue"));
		ToolTip.SetTip(queueButton, Strings.SendHint);
		AutomationProperties.SetName(queueButton, Strings.Send);
		queueButton.Content = Icon("IconSend");
		actions.Children.Add(queueButton);

		var stopButton = new Button { Name = "StopButton" };
		scope.Register("StopButton", stopButton);
		stopButton.Classes.Add("square");
		stopButton.Bind(Button.CommandProperty, new Binding("StopCommand"));
		stopButton.Bind(IsVisibleProperty, new Binding("IsBusy"));
		ToolTip.SetTip(stopButton, Strings.Stop);
		AutomationProperties.SetName(stopButton, Strings.Stop);
		stopButton.Content = Icon("IconStop");
		actions.Children.Add(stopButton);

		toolbar.Children.Add(actions);

		// Conversation area
		var body = new Panel();
		var feed = new ContentControl();
		feed.Bind(ContentControl.ContentProperty, new Binding("Feed"));
		body.Children.Add(feed);

		var hint = new TextBlock();
		hint.Classes.Add("hint");
		hint.Bind(TextBlock.TextProperty, new Binding("NoConversationHint"));
		hint.Bind(IsVisibleProperty, new Binding("!HasConversation"));
		body.Children.Add(hint);

		// Added last and undocked, the body takes whatever height the header and bottom area
		// leave.
		root.Children.Add(body);

		Content = root;

		// The scope is attached and completed only after every Register call above, so lookups
		// through it see all the named controls.
		NameScope.SetNameScope(this, scope);
		scope.Complete();
	}
}
