/*
 * Lists the usable block names of a panel library file and caches them per file name. Two
 * dictionaries hold the front and back views; they are filled together with identical names. The
 * file's last write time is stored beside them. GetFrontViews compares that time on each call and
 * drops all three entries when the file has changed, so the next lookup rereads the file. File
 * names are resolved against the directory returned by the default path provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;

/// <summary>
/// Управляет получением иземениями файла-библиотеки вида панели.
/// </summary>
[Utils.ComponentAttribute]
public sealed class ShellPanelViewManager : IShellPanelViewManager
{
    /// <summary>
    /// Keyed by the file name as passed in, not by the full path.
    /// </summary>
    private readonly Dictionary<string, List<string?>> _frontViews = new();
    private readonly Dictionary<string, List<string?>> _backViews = new();
    /// <summary>
    /// Holds the write time recorded at the last read; an entry exists here only while both view
    /// lists are cached.
    /// </summary>
    private readonly Dictionary<string, DateTime> _filesInfo = new();

    private readonly IWoUgoManager _woUgoManager;
    private readonly IDbPanelDefaultFilePathProvider _defaultFilePathProvider;

    /// <inheritdoc />
    public ShellPanelViewManager(
        IWoUgoManager woUgoManager,
        IDbPanelDefaultFilePathProvider defaultFilePathProvider) 
    {
        Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
        Guard.ThrowIf.Argument.IsNull(defaultFilePathProvider, nameof(defaultFilePathProvider));

        _woUgoManager = woUgoManager;
        _defaultFilePathProvider = defaultFilePathProvider;
    }

    #region Implementation of IShellPanelViewManager

    /// <inheritdoc />
    public List<string?> GetFrontViews(string? fileName)
    {
        // A null name or a missing file returns a fresh empty list and leaves all caches
        // untouched.
        if (fileName == null || !File.Exists(GetFullPath(fileName)))
        {
            return new List<string?>();
        }

        CheckLastModifyTime(fileName);
        if (!_frontViews.ContainsKey(fileName))
        {
            AddFromFile(fileName);
        }

        return _frontViews[fileName] ?? new List<string?>();
    }

    /// <inheritdoc />
    public List<string?> GetBackViews(string? fileName)
    {
        if (fileName == null || !File.Exists(GetFullPath(fileName)))
        {
            return new List<string?>();
        }

        // No write-time check is made here. A changed file is reread for back views only after a
        // GetFrontViews call has cleared its entry.
        if (!_backViews.ContainsKey(fileName))
        {
            AddFromFile(fileName);
        }

        return _backViews[fileName] ?? new List<string?>();
    }

    #endregion

    #region Support

    private void CheckLastModifyTime(string fileName)
    {
        if (!_filesInfo.TryGetValue(fileName, out DateTime fileTime))
        {
            return;
        }

        var newFileTime = File.GetLastWriteTime(GetFullPath(fileName));
        // Any difference counts, older as well as newer. When no time is stored, the method
        // returns early and leaves the first load to AddFromFile.
        if (!fileTime.Equals(newFileTime))
        {
            _filesInfo.Remove(fileName);
            _frontViews.Remove(fileName);
            _backViews.Remove(fileName);
        }
    }

    /// <summary>
    /// Добавляет вид панели из файла-библиотеки
    /// </summary>
    /// <param name="fileName">Имя файла</param>
    private void AddFromFile(string fileName)
    {
        _woUgoManager.GetFileBlocks(GetFullPath(fileName), out string[] blockNames, out ObjectId[] blockIds);

        _backViews.Add(fileName, new List<string?>(blockNames.Length));
        _frontViews.Add(fileName, new List<string?>(blockNames.Length));
        foreach (string blockName in blockNames)
        {
            // Skips empty names and names starting with '*' or '_': from "*A", "_B" and "Rack",
            // only "Rack" is kept.
            if (!string.IsNullOrEmpty(blockName) && blockName[0] != '*' && blockName[0] != '_')
            {
                _backViews[fileName]?.Add(blockName);
                _frontViews[fileName]?.Add(blockName);
            }
        }

        // Сохраняем информацию о версии файла
        var newFileTime = File.GetLastWriteTime(GetFullPath(fileName));
        _filesInfo[fileName] = newFileTime;
    }

    private string GetFullPath(string fileName)
    {
        return OS.PathCombiner.Combine(_defaultFilePathProvider.GetDirectory(), fileName);
    }
    #endregion
}
