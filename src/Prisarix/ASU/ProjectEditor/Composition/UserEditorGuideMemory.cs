using System;
using System.IO;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Composition;

/// <summary>
/// Память о показанной пользователю инструкции в файле настроек пользователя.
/// </summary>
[Component]
public sealed class UserEditorGuideMemory : IEditorGuideMemory
{
    /// <summary>
    /// Имя файла внутри папки настроек пользователя.
    /// </summary>
    private const string FileName = "Prisarix.ASU.ProjectEditor.GuideShown";

    /// <summary>
    /// Создает память.
    /// </summary>
    /// <param name="directories"> Папки приложения; файл живет в папке настроек пользователя. </param>
    public UserEditorGuideMemory(IDirectories directories)
    {
        Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
        _directories = directories;
    }

    /// <inheritdoc />
    public bool Shown => File.Exists(MarkPath);

    /// <inheritdoc />
    public void RememberShown()
    {
        try
        {
            // The settings folder may not exist yet on first run; creating it first keeps the
            // write from failing with a missing directory.
            Directory.CreateDirectory(_directories.LocalUserSettings);
            // Only the file's presence matters to Shown, so an empty file is enough as the mark.
            File.WriteAllBytes(MarkPath, Array.Empty<byte>());
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // Память о показе - удобство, не условие работы: без нее инструкция покажется в следующий раз.
        }
    }

    /// <summary>
    /// Путь к файлу памяти.
    /// </summary>
    private string MarkPath => Path.Combine(_directories.LocalUserSettings, FileName);

    /// <summary>
    /// Папки приложения.
    /// </summary>
    private readonly IDirectories _directories;
}
