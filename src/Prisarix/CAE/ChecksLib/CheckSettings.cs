/*
 * Keeps each check's IsChecked state in CheckSettings.xml, in the directory of the workspace's
 * first project. Save writes every check of the tree, each child after its parent, as flat check
 * elements under a checks root, each holding the check's Text as name and its IsChecked value.
 * Load reads those pairs into a dictionary keyed by name and applies them down the tree. Checks
 * are matched only by Text, so checks with the same text share one saved value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Prisarix.CAE.Project;
using static Prisarix.OS;
using Prisarix.Platform.Wrapper;

namespace Prisarix.CAE.ChecksLib;

/// <summary>
/// Настройки проверок в файле xml
/// </summary>
internal class CheckSettings
{
    private const string CheckKey = "check";
    private const string NameKey = "name";
    private const string IsCheckedKey = "ischecked";

    private static string SettingsFileName => "CheckSettings.xml";

    /// <summary>
    /// Null when the workspace has no project or the project's directory is null or missing; Save
    /// and LoadFromFile then do nothing.
    /// </summary>
    private static string FileName
    {
        get
        {
            if (CaeAddin.Studio.Workspace.Projects.Count == 0)
            {
                return null;
            }

            var directory = Path.GetDirectoryName(CaeAddin.Studio.Workspace.Projects[0].Path);
            if (directory == null)
            {
                return null;
            }

            if (!Directory.Exists(directory))
            {
                return null;
            }

            return PathCombiner.Combine(directory, SettingsFileName);
        }
    }

    /// <summary>
    /// Сохранить состояния проверок в xml файле
    /// </summary>
    /// <param name="checks">Запроверяемые объекты </param>
    public static void Save(IReadOnlyList<CaeBaseCheck> checks)
    {
        var fullFileName = FileName;
        if (fullFileName == null)
        {
            return;
        }

        var setting = new XmlWriterSettings { Indent = true };

        using (var writer = XmlWriterWrapper.Create(fullFileName, setting))
        {
            Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
            writer.WriteStartDocument();
            writer.WriteStartElement("checks");
            SaveChecks(writer, checks);
            // WriteEndDocument also closes the still-open checks element.
            writer.WriteEndDocument();
        }
    }

    private static void SaveChecks(XmlWriter writer, IReadOnlyList<CaeBaseCheck> checks)
    {
        foreach (var check in checks)
        {
            writer.WriteStartElement(CheckKey);
            writer.WriteElementString(NameKey, check.Text);
            // bool.ToString writes True or False, which bool.TryParse reads back on load.
            writer.WriteElementString(IsCheckedKey, check.IsChecked.ToString());
            // The element is closed before the recursion, so children are written as siblings and
            // not nested; this keeps every check a direct child of the root, which is where
            // LoadFromFile looks.
            writer.WriteEndElement();
            var subChecks = check.GetChildren<CaeBaseCheck>();
            SaveChecks(writer, subChecks);
        }
    }

    /// <summary>
    /// Загрузить состояния проверок
    /// </summary>
    /// <param name="checks">Запроверяемые объекты </param>
    public static void Load(IReadOnlyList<CaeBaseCheck> checks)
    {
        var isCheckedCaeCheck = new Dictionary<string, bool>();
        LoadFromFile(isCheckedCaeCheck);
        LoadChecks(isCheckedCaeCheck, checks);
    }

    private static void LoadChecks(IReadOnlyDictionary<string, bool> isCheckedCaeCheck,
        IReadOnlyList<CaeBaseCheck> checks)
    {
        foreach (var check in checks)
        {
            // A check with no saved entry keeps its current IsChecked value.
            if (isCheckedCaeCheck.TryGetValue(check.Text, out var isChecked))
            {
                check.IsChecked = isChecked;
            }

            var subChecks = check.GetChildren<CaeBaseCheck>();
            LoadChecks(isCheckedCaeCheck, subChecks);
        }
    }

    private static void LoadFromFile(IDictionary<string, bool> isCheckedCaeCheck)
    {
        isCheckedCaeCheck.Clear();
        var fullFileName = FileName;
        if (fullFileName == null)
        {
            return;
        }

        if (!File.Exists(fullFileName))
        {
            return;
        }

        // A file that fails to load or parse is ignored, so the checks keep their current states.
        try
        {
            var doc = new XmlDocument();
            doc.Load(fullFileName);
            var typeSetNodes = doc.DocumentElement?.SelectNodes(CheckKey);
            if (typeSetNodes != null)
            {
                foreach (XmlNode docNode in typeSetNodes)
                {
                    var nameNode = docNode.SelectSingleNode(NameKey);
                    if (nameNode != null)
                    {
                        var isCheckedNode = docNode.SelectSingleNode(IsCheckedKey);
                        // Entries with no name or with an unparsable ischecked value are skipped,
                        // and a later duplicate name overwrites an earlier one.
                        if (isCheckedNode != null && bool.TryParse(isCheckedNode.InnerText, out var isChecked))
                        {
                            isCheckedCaeCheck[nameNode.InnerText] = isChecked;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
