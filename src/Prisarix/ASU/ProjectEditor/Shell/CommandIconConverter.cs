using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Prisarix.Wpf.Images;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// <see cref="IValueConverter"/> over <see cref="IconOf"/>: a string is a key in the editor's
/// icon dictionary, an <see cref="Enum"/> is an image of <see cref="WpfResourceManager"/>.
/// <see cref="Instance"/> is the shared converter.
/// </summary>
public sealed class CommandIconConverter : IValueConverter
{
    /// <summary>
    /// The dictionary is loaded once, on the first string key, and is then shared by every lookup.
    /// </summary>
    private static readonly Lazy<ResourceDictionary> Icons = new(() =>
        (ResourceDictionary)Application.LoadComponent(
            new Uri("/Prisarix.ASU.ProjectEditor;component/Shell/ProjectEditorIcons.xaml",
                UriKind.Relative)));

    /// <summary>The icon by its string key in the icon dictionary or by its image <see cref="Enum"/>; otherwise null.</summary>
    public static ImageSource? IconOf(object? icon)
    {
        // A missing key or image, or any other value type, gives null rather than an exception.
        return icon switch
        {
            string key => Icons.Value[key] as ImageSource,
            Enum image => WpfResourceManager.GetImageSource(image)?.Source as ImageSource,
            _ => null,
        };
    }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return IconOf(value);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // One-way only: edits never flow back to the source.
        return Binding.DoNothing;
    }

    public static CommandIconConverter Instance { get; } = new();
}
