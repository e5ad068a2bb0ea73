namespace Prisarix.AgentChat.Palette;

using Avalonia;
using Avalonia.Automation;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// The templates <see cref="ChatView"/>'s layout uses, built in code: the card that sets up a provider, the feed,
/// and the strip of attachment chips.
/// </summary>
internal sealed partial class ChatView
{
	/// <summary>
	/// The card shown in place of the feed while the selected model's provider is not set up: its title, the fields the
	/// provider still needs, the model's address, the key (Enter saves) and the refused save's reason.
	/// </summary>
	private static Control BuildProviderSetupTemplate()
	{
		var root = new StackPanel { Margin = new Thickness(10), Spacing = 4 };

		var title = new TextBlock { TextWrapping = TextWrapping.Wrap };
		title.Classes.Add("caption");
		title.Bind(TextBlock.TextProperty, new Binding("Title"));
		root.Children.Add(title);

		var fields = new ItemsControl();
		fields.Bind(ItemsControl.ItemsSourceProperty, new Binding("Fields"));
		fields.ItemTemplate = new FuncDataTemplate<FieldInputViewModel>((_, _) =>
		{
			var field = new StackPanel { Spacing = 2 };
			var label = new TextBlock();
			label.Classes.Add("caption");
			label.Bind(TextBlock.TextProperty, new Binding("Label"));
			field.Children.Add(label);
			var input = new TextBox();
			input.Bind(TextBox.WatermarkProperty, new Binding("Hint"));
			input.Bind(TextBox.TextProperty, new Binding("Input"));
			input.KeyBindings.Add(SaveOnEnter(input));
			field.Children.Add(input);
			return field;
		});
		root.Children.Add(fields);

		var address = new TextBlock { TextWrapping = TextWrapping.Wrap };
		address.Classes.Add("caption");
		address.Bind(TextBlock.TextProperty, new Binding("ModelAddress"));
		address.Bind(IsVisibleProperty, new Binding("ModelAddress") { Converter = ObjectConverters.IsNotNull });
		root.Children.Add(address);

		var key = new TextBox { Watermark = Strings.KeyHint, PasswordChar = '•' };
		AutomationProperties.SetName(key, Strings.KeyLabel);
		key.Bind(TextBox.TextProperty, new Binding("KeyInput"));
		key.Bind(IsVisibleProperty, new Binding("NeedsKey"));
		key.KeyBindings.Add(SaveOnEnter(key));
		root.Children.Add(key);

		var save = new Button { Content = Strings.Save };
		save.Classes.Add("accent");
		save.Bind(Button.CommandProperty, new Binding("SaveCommand"));
		root.Children.Add(save);

		var error = new TextBlock { TextWrapping = TextWrapping.Wrap };
		error.Classes.Add("warning");
		error.Bind(TextBlock.TextProperty, new Binding("Error"));
		error.Bind(IsVisibleProperty, new Binding("Error") { Converter = ObjectConverters.IsNotNull });
		root.Children.Add(error);

		return root;
	}

	/// <summary>
	/// Enter alone runs the save command of the box's data; gestures with modifiers stay with the text box. A key binding
	/// has no data context of its own, so the command is read from the box's.
	/// </summary>
	private static KeyBinding SaveOnEnter(TextBox box)
	{
		var binding = new KeyBinding { Gesture = new KeyGesture(Key.Enter) };
		binding.Bind(KeyBinding.CommandProperty, new Binding("DataContext.SaveCommand") { Source = box });
		return binding;
	}

	/// <summary>The conversation feed: a <see cref="FeedView"/> over the feed view model it is given.</summary>
	private static Control BuildFeedTemplate() => new FeedView();

	/// <summary>The panel of the attachment chips: a chip that does not fit goes to a new row.</summary>
	private static Panel BuildAttachmentsPanel() => new WrapPanel();

	/// <summary>
	/// One attachment chip: a document icon or the image's thumbnail, the file name and the remove button, with the
	/// "reading" and "truncated" classes following the attachment's state and its hint as tool tip.
	/// </summary>
	private static Control BuildAttachmentTemplate()
	{
		var chip = new Border();
		chip.Classes.Add("attachment");
		chip.BindClass("reading", new Binding("IsReading"), null);
		chip.BindClass("truncated", new Binding("IsTruncated"), null);
		chip.Bind(ToolTip.TipProperty, new Binding("Hint"));

		var row = new StackPanel { Orientation = Orientation.Horizontal };
		chip.Child = row;

		var document = new PathIcon();
		document.Classes.Add("document");
		document.Bind(PathIcon.DataProperty, new DynamicResourceExtension("IconDocument"));
		document.Bind(IsVisibleProperty, new Binding("!HasThumbnail"));
		row.Children.Add(document);

		var thumbnail = new Border();
		thumbnail.Classes.Add("thumbnail");
		thumbnail.Bind(IsVisibleProperty, new Binding("HasThumbnail"));
		var image = new Image();
		image.Classes.Add("thumbnail");
		RenderOptions.SetBitmapInterpolationMode(image, Avalonia.Media.Imaging.BitmapInterpolationMode.HighQuality);
		image.Bind(Image.SourceProperty, new Binding("Thumbnail") { Converter = ThumbnailConverter.Instance });
		thumbnail.Child = image;
		row.Children.Add(thumbnail);

		var name = new TextBlock();
		name.Bind(TextBlock.TextProperty, new Binding("Name"));
		row.Children.Add(name);

		var remove = new Button { Focusable = false };
		remove.Classes.Add("icon");
		remove.Classes.Add("dismiss");
		remove.Bind(Button.CommandProperty, new Binding("RemoveCommand"));
		ToolTip.SetTip(remove, Strings.AttachmentRemove);
		AutomationProperties.SetName(remove, Strings.AttachmentRemove);
		var dismiss = new PathIcon();
		dismiss.Bind(PathIcon.DataProperty, new DynamicResourceExtension("IconDismiss"));
		remove.Content = dismiss;
		row.Children.Add(remove);

		return chip;
	}
}
