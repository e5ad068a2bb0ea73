/*
 * Builds three small control trees for the feed view in code: a notice box with a title and an
 * optional detail line, a summary box with a fixed heading and bound text, and a lone wrapped
 * caption. Each build method creates new controls on every call and binds their text to the data
 * context through CreatePathBinding. None of them reads the serviceProvider argument.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Data.Core;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Media;
using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class FeedView
{
	private partial class XamlClosure_3
	{
		public static object Build_13(System.IServiceProvider serviceProvider)
		{
			var border = new Border();
			border.Classes.Add("notice");
			// The bound value adds or removes the problem class on top of the fixed notice class,
			// so one template covers both looks.
			border.BindClass("problem", CreatePathBinding(CompiledAvaloniaXaml.XamlIlHelpers.sp()), null);

			var lines = new StackPanel { Spacing = 2 };
			border.Child = lines;

			var title = new TextBlock();
			lines.Children.Add(title);
			title.Classes.Add("title");
			title.TextWrapping = TextWrapping.Wrap;
			title.Bind(TextBlock.TextProperty, CreatePathBinding(CompiledAvaloniaXaml.XamlIlHelpers.sr()));

			var detail = new SelectableTextBlock();
			lines.Children.Add(detail);
			detail.Classes.Add("caption");
			detail.Classes.Add("mono");
			detail.TextWrapping = TextWrapping.Wrap;
			detail.Bind(TextBlock.TextProperty, CreatePathBinding(CompiledAvaloniaXaml.XamlIlHelpers.st()));
			// This second binding to the same property carries the converter, so the text binding
			// above stays unconverted. An empty or null detail hides the line and it takes no
			// space in the stack.
			var detailVisible = CreatePathBinding(CompiledAvaloniaXaml.XamlIlHelpers.st());
			detailVisible.Converter = StringConverters.IsNotNullOrEmpty;
			detail.Bind(Visual.IsVisibleProperty, detailVisible);

			return border;
		}

		public static object Build_14(System.IServiceProvider serviceProvider)
		{
			var border = new Border();
			border.Classes.Add("summary");

			var lines = new StackPanel { Spacing = 2 };
			border.Child = lines;

			var heading = new TextBlock();
			lines.Children.Add(heading);
			heading.Classes.Add("caption");
			// The heading is set once from the resource string and does not follow the data
			// context.
			heading.Text = Strings.SummaryTitle;

			var summary = new SelectableTextBlock();
			lines.Children.Add(summary);
			summary.Classes.Add("muted");
			summary.TextWrapping = TextWrapping.Wrap;
			summary.Bind(TextBlock.TextProperty, CreatePathBinding(CompiledAvaloniaXaml.XamlIlHelpers.sv()));

			return border;
		}

		public static object Build_15(System.IServiceProvider serviceProvider)
		{
			var timeText = new TextBlock();
			timeText.Classes.Add("caption");
			timeText.TextWrapping = TextWrapping.Wrap;
			timeText.Bind(TextBlock.TextProperty, CreatePathBinding(CompiledAvaloniaXaml.XamlIlHelpers.sx()));
			return timeText;
		}

		/// <summary>
		/// Wraps one property in a single-step compiled binding whose accessor listens for
		/// INotifyPropertyChanged, so the target updates whenever the source raises a change for
		/// that property.
		/// </summary>
		private static CompiledBindingExtension CreatePathBinding(IPropertyInfo property)
		{
			return new CompiledBindingExtension(
				new CompiledBindingPathBuilder(1)
					.Property(property, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
					.Build());
		}
	}
}
