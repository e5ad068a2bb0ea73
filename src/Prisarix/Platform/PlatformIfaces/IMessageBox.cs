/*
 * Message box overloads that add a caption, buttons, an icon and a default button in turn; each
 * returns this namespace's DialogResult, where Yes is 6 and No is 7.
 */
namespace Prisarix.Platform.PlatformIfaces;

/// <summary>
/// Окно сообщений
/// </summary>
public interface IMessageBox
{
	DialogResult Show(object text);
	DialogResult Show(object text, object caption);
	DialogResult Show(object text, object caption, MessageBoxButton buttons);
	DialogResult Show(object text, object caption, MessageBoxButton buttons, MessageBoxImage icon);
	DialogResult Show(object text, object caption, MessageBoxButton buttons, MessageBoxImage icon, DialogResult defBtn);
}
