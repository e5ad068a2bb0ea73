namespace Prisarix.Utils.OperationSystem
{
    /// <summary>
    /// Пишет путь, полученный на Linux, в виде пути Windows, как его видят программы Windows на Linux:
    /// корень файловой системы - диск Z:, разделители - обратная косая черта.
    /// </summary>
    public static class LinuxToWindowsPathConverter
    {
        /// <summary>
        /// "/home/user/a.pat" даёт "Z:\home\user\a.pat", относительный "dir/a.pat" - "dir\a.pat";
        /// путь с буквой диска и пустая строка возвращаются как есть.
        /// </summary>
        public static string Convert(string path)
        {
            if (string.IsNullOrEmpty(path) || (path.Length >= 2 && path[1] == ':'))
            {
                return path;
            }

            var windowsPath = path.Replace('/', '\\');
            return path[0] == '/' ? "Z:" + windowsPath : windowsPath;
        }
    }
}
