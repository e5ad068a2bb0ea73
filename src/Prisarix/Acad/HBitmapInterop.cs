using System;
using System.Runtime.InteropServices;

namespace Prisarix.Acad
{
    /// <summary>
    /// A private copy of a bitmap handle that the native core owns, so that the copy can be handed to
    /// GDI+ and freed here without touching the original. Dispose frees the copy.
    /// </summary>
    public sealed class HBitmapInterop : IDisposable
    {
        private const uint ImageBitmap = 0;
        private const uint LrCreateDibSection = 0x00002000;

        private IntPtr _hBitmap;

        /// <param name="source">Bitmap handle (HBITMAP) to copy; the source is left as it is.</param>
        public HBitmapInterop(IntPtr source)
        {
            _hBitmap = source == IntPtr.Zero ? IntPtr.Zero : CopyImage(source, ImageBitmap, 0, 0, LrCreateDibSection);
        }

        /// <summary>
        /// The copied handle; zero when the source was empty or could not be copied.
        /// </summary>
        public IntPtr GetHBitmap() => _hBitmap;

        public void Dispose()
        {
            if (_hBitmap != IntPtr.Zero)
            {
                DeleteObject(_hBitmap);
                _hBitmap = IntPtr.Zero;
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr CopyImage(IntPtr hImage, uint type, int cx, int cy, uint flags);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
