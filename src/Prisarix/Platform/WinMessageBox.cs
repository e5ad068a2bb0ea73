/*
 * Shows a modal Windows message box through the user32 MessageBox API with no owner window (handle
 * 0) and type 0, which gives a single OK button.
 */
using System;
using System.Runtime.InteropServices;

namespace Prisarix.Platform
{
	public class WinMessageBox
	{
		[DllImport( "user32.dll", CharSet = CharSet.Auto, SetLastError = true )] static extern Int32 MessageBox(Int32 hWnd, String text, String caption, UInt32 type);

		public static void Show(String message, String title)
		{
#pragma warning disable SG0029
			MessageBox(0, message, title, 0);
#pragma warning restore SG0029
		}
	}
}
