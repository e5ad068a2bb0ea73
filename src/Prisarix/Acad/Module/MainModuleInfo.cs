using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Prisarix.Platform;

namespace Prisarix.Acad.Module
{
    /// <summary>
    /// Этот класс получает сведения о версии основного (заглавного) модуля текущего процесса.
    /// </summary>
    public static class MainModuleInfo
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint GetModuleFileName(
            [In] IntPtr hModule,
            [Out] StringBuilder lpFilename,
            [In] [MarshalAs(UnmanagedType.U4)]int nSize);

        /// <summary>
        /// Эта функция возвращает сведения о версии файла основного (заглавного) модуля процесса.
        /// </summary>
        /// <returns>
        /// Сведения о версии файла основного модуля или null, если их получить не удалось.
        /// </returns>
        public static FileVersionInfo? GetMainModuleFileVersionInfo()
        {
            FileVersionInfo? fileVersionInfo = null;
            
            // 1. Получить имя основного(заглавного) модуля:
            if (OS.CurrentOS == OsType.Windows)
            {
                // The buffer holds 4096 characters. A longer path would come back cut short, and
                // reading the version info from it would fail.
                const int size = 4096;
                StringBuilder sb = new StringBuilder(size);
                using (Process currentProcess = Process.GetCurrentProcess())
                {
                    // A zero module handle asks GetModuleFileName for the path of the executable
                    // of the current process.
                    IntPtr mainModuleHandle = IntPtr.Zero;
                    MainModuleInfo.GetModuleFileName(mainModuleHandle, sb, size);

                    fileVersionInfo = FileVersionInfo.GetVersionInfo(sb.ToString());
                }
            }
          
            // On Unix the main module is read through Process. On any other OS the result stays
            // null.
            if (OS.CurrentOS == OsType.Unix)
                fileVersionInfo = Process.GetCurrentProcess().MainModule?.FileVersionInfo;
          
            return fileVersionInfo;
        }
    }
}
