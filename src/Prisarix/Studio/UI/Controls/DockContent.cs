/*
 * Wraps a WinForms Control in a WindowsFormsHost so it can sit in WPF dock content; other objects
 * pass through unchanged.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Prisarix.Common.Guard;

namespace Prisarix.Studio.UI.Controls
{
	internal static class DockContent
	{
		public static object Wrap(object content)
		{
			Guard.ThrowIf.Argument.IsNull(content, nameof(content));

			return content is Control control
				? new WindowsFormsHost { Child = control }
				: content;
		}
	}
}
