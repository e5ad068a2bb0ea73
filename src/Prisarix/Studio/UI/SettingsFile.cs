using System;
using System.Diagnostics;
using System.IO;
using Guard;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// Записывает файл настроек через временный файл и переименование, чтобы не оставить обрезанный файл при сбое.
	/// </summary>
	internal static class SettingsFile
	{
		/// <summary>
		/// Записывает файл, вызывая <paramref name="write"/> с путем временного файла. При успехе переименовывает его в <paramref name="path"/>; при ошибке ввода-вывода удаляет временный файл и оставляет <paramref name="path"/> нетронутым.
		/// </summary>
		public static void Write(string path, Action<string> write)
		{
			ThrowIf.Argument.IsNull(path, nameof(path));
			ThrowIf.Argument.IsNull(write, nameof(write));

			// The temporary file sits beside the target so the final move stays on the same
			// volume.
			string temporaryPath = path + ".new";
			try
			{
				string directory = Path.GetDirectoryName(path);
				// A bare file name has an empty directory, so no folder is created for it.
				if (directory != null && directory.Length > 0)
					Directory.CreateDirectory(directory);
				write(temporaryPath);
				// Overwriting move replaces the old settings file only after the new one is fully
				// written.
				File.Move(temporaryPath, path, true);
			}
			catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException)
			{
				Trace.WriteLine(path + " is not saved: " + exception.Message);
				Delete(temporaryPath);
			}
		}

		/// <summary>
		/// Удаляет временный файл; отсутствие временного файла и ошибки ввода-вывода игнорируются.
		/// </summary>
		private static void Delete(string path)
		{
			try
			{
				// File.Delete does not throw when the file is absent.
				File.Delete(path);
			}
			catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
			{
				Trace.WriteLine(path + " is not deleted: " + exception.Message);
			}
		}
	}
}
