namespace Prisarix.Utils.OperationSystem
{
    /// <summary>
    /// Записывает путь Linux так, как его видит программа Windows на Linux: корень файловой системы — диск Z:,
    /// разделитель каталогов — обратная косая черта.
    /// </summary>
    public static class LinuxToWindowsPathConverter
    {
        /// <summary>
        /// Диск, под которым виден корень файловой системы Linux.
        /// </summary>
        public const string RootDrive = "Z:";

        /// <summary>
        /// "/home/user/a.txt" даёт "Z:\home\user\a.txt"; путь без корня Linux меняет только разделители;
        /// пустой путь возвращается как есть.
        /// </summary>
        public static string Convert(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            var windowsPath = path.Replace('/', '\\');
            return path[0] == '/' ? RootDrive + windowsPath : windowsPath;
        }
    }
}
