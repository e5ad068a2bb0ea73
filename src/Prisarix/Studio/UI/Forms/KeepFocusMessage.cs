using System;
using System.Runtime.InteropServices;

namespace Prisarix.Studio.UI.Forms
{
	/// <summary>
	/// Встраивает сохранение фокуса в цикл обработки сообщений WPF через перехват сообщений Win32.
	/// </summary>
	internal static class KeepFocusMessage
	{
		private const int WM_KEEPFOCUS = 0x7101;

		/// <summary>
		/// Перехватывает <see cref="WM_KEEPFOCUS"/>: помечает сообщение обработанным и возвращает ненулевой результат.
		/// </summary>
		public static IntPtr Hook(IntPtr _, int msg, IntPtr __, IntPtr ___, ref bool handled)
		{
			if (msg != WM_KEEPFOCUS)
				return IntPtr.Zero;

			handled = true;
			// A non-zero result tells the sender the message was handled.
			return new IntPtr(1);
		}
	}
}
