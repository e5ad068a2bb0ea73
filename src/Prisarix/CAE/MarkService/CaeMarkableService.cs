/*
 * Keeps a registry of marking rules (MarkableInfo) keyed by object type, optionally refined by a
 * variant id. It builds mark text for labeled objects from a mask split into literal parts and
 * value parts. Registration records each rule's default mask and auto-marking flag, so Load can
 * reset them before applying project overrides from the settings file beside the project.
 * MarkObject writes the text onto the object and advances the rule's counter. Save writes the
 * current rules back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.MarkableService;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using TF = Prisarix.Guard.ThrowIf;

namespace Prisarix.CAE.MarkService;

[Component]
public sealed class CaeMarkableService : ICaeMarkableService
{
    private readonly IDirectories _directories;

    public CaeMarkableService(IDirectories directories)
    {
        TF.Argument.IsNull(directories);

        this._directories = directories;
    }

    /// <summary>
    /// The file name is resolved against the directory of the project file passed to Load, Save and
    /// LoadDefaultSettingsToProject.
    /// </summary>
    private const string FileName = "ObjectMarks_v2.xml";

    public List<MarkableInfo> MarkList { get; } = new List<MarkableInfo>();

    public List<MarkableInfoWrp> MarkWrpList { get; } = new List<MarkableInfoWrp>();

    public void AddMarkableTypeWrp(Type ownType, Type wrpType)
    {
        // GetInfo(wrpType) is resolved at call time, so wrpType must already be registered,
        // otherwise RealInfo is null.
        MarkableInfoWrp makeInfo = new MarkableInfoWrp { MarkType = ownType, RealInfo = GetInfo(wrpType) };
        MarkWrpList.Add(makeInfo);
    }

    [CanBeNull]
    public MarkableInfo GetInfo(Type type)
    {
        // Lookup order is exact type first, then the first registered interface the type
        // implements, then wrapper entries. Variant entries share MarkType, so an exact match
        // returns whichever rule was registered first for the type, regardless of variant.
        MarkableInfo markableInfo = MarkList.FirstOrDefault(info => info.MarkType == type);

        if (markableInfo != null)
        {
            return markableInfo;
        }

        markableInfo = MarkList.FirstOrDefault(info => info.MarkType.IsInterface && info.MarkType.IsAssignableFrom(type));

        if (markableInfo != null)
        {
            return markableInfo;
        }

        return MarkWrpList.FirstOrDefault(info => info.MarkType == type);
    }

    [CanBeNull]
    public MarkableInfo GetInfo(Type type, string variantId) =>
        MarkList.FirstOrDefault(info => info.MarkType == type && info.VariantId == variantId);

    public void AddMarkableType(Type type, object text, string mask)
    {
        MarkableInfo markableInfo = new MarkableInfo
        {
            Text      = LocalizationManager.Localize(text),
            MarkType  = type,
            Mask      = mask,
        };

        MarkList.Add(markableInfo);

        // Defaults are keyed by the info object and captured at registration, so RestoreDefaults
        // can undo masks later replaced by Load.
        _registeredDefaults[markableInfo] = new DefaultValue(markableInfo.Mask, markableInfo.IsDoAutoMarking);
    }

    public void AddMarkableType(Type type, object text, string mask, string variantId)
    {
        MarkableInfo markableInfo = new MarkableInfo
        {
            Text      = LocalizationManager.Localize(text),
            MarkType  = type,
            Mask      = mask,
            VariantId = variantId,
        };

        MarkList.Add(markableInfo);

        _registeredDefaults[markableInfo] = new DefaultValue(markableInfo.Mask, markableInfo.IsDoAutoMarking);
    }

    public void LoadMarkableFields()
    {
        foreach (MarkableInfo makableInfo in MarkList)
        {
            makableInfo.LoadFields();
        }

        foreach (MarkableInfoWrp markableInfoWrp in MarkWrpList)
        {
            markableInfoWrp.LoadFields();
        }
    }

    public void ResetCounters()
    {
        foreach (MarkableInfo makableInfo in MarkList)
        {
            // Re-parsing here picks up masks that Load may have changed since the last parse.
            makableInfo.ParseMask();
            makableInfo.ObjectCounter = 1;
        }

        foreach (MarkableInfoWrp markableInfo in MarkWrpList)
        {
            // Wrapper entries are MarkableInfo too, so they get the same reset.
            MarkableInfo makableInfo = markableInfo;
            makableInfo.ParseMask();
            makableInfo.ObjectCounter = 1;
        }
    }

    public string GetMarkDescription(ILabeledObject obj)
    {
        MarkableInfo makableInfo;

        // A non-empty variant id selects the variant rule, and otherwise the type-only lookup is
        // used.
        if (obj is ILabeledObjectEx labelObject && !string.IsNullOrEmpty(labelObject.MarkVariantId))
        {
            makableInfo = GetInfo(labelObject.GetType(), labelObject.MarkVariantId);
        }
        else
        {
            makableInfo = GetInfo(obj.GetType());
        }

        if (makableInfo == null)
        {
            return string.Empty;
        }

        System.Text.StringBuilder value = new System.Text.StringBuilder();

        // Only value parts are listed, and each non-empty value becomes "value - part", joined by
        // commas. Literal parts, and value parts without a matching field, are skipped. Example:
        // value parts Pos and Num with values A and 5 give "A - Pos, 5 - Num".
        for (int i = 0; i < makableInfo.Parts.Count; i++)
        {
            string part = makableInfo.Parts[i];

            if (makableInfo.IsValue[i])
            {
                MarkableInfo.MarkFieldInfo markField = makableInfo.GetProperty(part);
                object val                           = markField?.MarkPropertyInfo.GetValue(obj, null);

                if (val != null)
                {
                    string valcheck = val.ToString();

                    if (!string.IsNullOrEmpty(valcheck))
                    {
                        if (value.Length != 0)
                        {
                            value.Append(", ");
                        }

                        value.Append($"{valcheck} - {part}");
                    }
                }
            }
        }

        return value.ToString();
    }

    public void MarkObject(ILabeledObject labeledObject)
    {
        // The rule is chosen the same way as in GetMarkDescription. Objects with no rule are left
        // unmarked.
        MarkableInfo info = GetMarkableInfo(labeledObject);

        if (info == null)
        {
            return;
        }

        MarkObject(labeledObject, info);
    }

    private MarkableInfo GetMarkableInfo(ILabeledObject labeledObject)
    {
        if (labeledObject is ILabeledObjectEx labelObject && 
            !string.IsNullOrEmpty(labelObject.MarkVariantId))
        {
            return GetInfo(labeledObject.GetType(), labelObject.MarkVariantId);
        }

        return GetInfo(labeledObject.GetType());
    }

    public void MarkObject(ILabeledObject labeledObject, string variantId)
    {
        // An empty variantId falls back to the type-only lookup.
        MarkableInfo info = string.IsNullOrEmpty(variantId) 
            ? GetInfo(labeledObject.GetType()) 
            : GetInfo(labeledObject.GetType(), variantId);

        if (info == null)
        {
            return;
        }

        MarkObject(labeledObject, info);
    }

    public void MarkObject(ILabeledObject labeledObject, MarkableInfo info)
    {
        // Nothing happens, and the counter does not advance, unless both the rule and the object
        // allow marking.
        if (!info.IsDoAutoMarking)
        {
            return;
        }

        if (!labeledObject.IsDoMarking)
        {
            return;
        }

        string text = MakeTextForMultipleObject(labeledObject, info);

        // The object is assigned and modified only when the text actually changes.
        if (labeledObject.Marking != text)
        {
            labeledObject.Marking = text;
                
            (labeledObject as IAcadObject)?.Modify();
        }

        // The counter advances on every marking pass, even when the text was unchanged.
        info.ObjectCounter++;
    }

    [NotNull]
    private static string MakeTextForMultipleObject([NotNull] object obj, [NotNull] MarkableInfo info)
    {
        // Objects that are not IMultipleMarkObject get single-object text.
        if (obj is not IMultipleMarkObject mmo)
        {
            return MakeText(obj, info);
        }

        System.Text.StringBuilder result = new System.Text.StringBuilder();

        // One line is built for each sub-object index. A field named as a key in MarkData takes
        // the value for index i, and otherwise the object's own property value is repeated on
        // every line. Each line's text is also stored through AddResultData, and the lines are
        // joined with a space and a line break.
        for (int i = 0; i < mmo.ObjectsCount; i++)
        {
            string resultText = string.Empty;

            for (int j = 0; j < info.Parts.Count; j++)
            {
                string part = info.Parts[j];

                if (!info.IsValue[j])
                {
                    result.Append(part);
                    resultText += part;

                    continue;
                }

                MarkableInfo.MarkFieldInfo markField = info.GetProperty(part);

                if (markField == null)
                {
                    result.Append(part);
                    resultText += part;

                    continue;
                }
               
                // Если значение есть в MarkData то брать его из MarkData
                object value = mmo.MarkData.ContainsKey(markField.MarkPropertyInfo.Name) 
                    ? MultipleMarkUtil.GetMarkData(mmo, markField.MarkPropertyInfo.Name, i) 
                    : markField.MarkPropertyInfo.GetValue(obj, null);

                if (value != null)
                {
                    result.Append(value);
                    resultText += value?.ToString();
                }
            }

            MultipleMarkUtil.AddResultData(mmo, i, resultText);

            result.Append(" ");
            result.AppendLine();
        }

        // Trim removes only the whitespace around the whole result, so inner lines keep their
        // trailing space.
        return result.ToString().Trim();
    }
        
    /// <summary>
    /// Создание записи об объекте
    /// </summary>
    /// <param name="obj">Отмечаемый объект</param>
    /// <returns>Запись об объекте</returns>
    [NotNull]
    public static string MakeText([NotNull] object obj, [NotNull] MarkableInfo info)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        for (int i = 0; i < info.Parts.Count; i++)
        {
            string part = info.Parts[i];

            // Literal parts are copied as they are. A value part with no matching field is copied
            // as its name, and a null value adds nothing. Example: parts Pos, "-" and Num with Pos
            // = A and Num = 5 give "A-5".
            if (!info.IsValue[i])
            {
                result.Append(part);

                continue;
            }

            MarkableInfo.MarkFieldInfo markField = info.GetProperty(part);

            if (markField == null)
            {
                result.Append(part);

                continue;
            }

            object value = markField.MarkPropertyInfo.GetValue(obj, null);

            if (value != null)
            {
                result.Append(value);
            }
        }

        return result.ToString().Trim();
    }

    /// <summary>
    /// Создание записи об объекте
    /// </summary>
    /// <param name="obj">Отмечаемый объект</param>
    /// <returns>Запись об объекте</returns>
    [NotNull]
    public static string MakeText([NotNull] IAcadObject obj, [NotNull] string mask)
    {
        // This builds a temporary rule that is never registered. LoadFields runs before ParseMask,
        // the same order the cache uses.
        MarkableInfo info = new MarkableInfo
        {
            MarkType  = obj.GetType(),
            Mask      = mask,
        };

        info.LoadFields();
        info.ParseMask();

        return MakeText(obj, info);
    }

    [NotNull]
    public static string MakeTextForMultipleObject([NotNull] IAcadObject obj, [NotNull] string mask)
    {
        MarkableInfo info = new MarkableInfo
        {
            MarkType  = obj.GetType(),
            Mask      = mask,
        };

        info.LoadFields();
        info.ParseMask();

        return MakeTextForMultipleObject(obj, info);
    }

    public void RefreshNoteOfObject(IAcadObject obj)
    {
        if (obj is not ILabeledObject labeledObj)
        {
            return;
        }

        // Only the type is looked up here, so any variant id on the object is ignored.
        MarkableInfo makeInfo = GetInfo(obj.GetType());

        if (makeInfo == null)
        {
            return;
        }

        MarkObject(labeledObj, makeInfo);
    }

    private class DefaultValue
    {
        public DefaultValue(string mask, bool isDoAutoMarking)
        {
            Mask            = mask;
            IsDoAutoMarking = isDoAutoMarking;
        }

        public string Mask { get; set; }

        public bool IsDoAutoMarking { get; set; }
    }

    private readonly Dictionary<MarkableInfo, DefaultValue> _registeredDefaults = new Dictionary<MarkableInfo, DefaultValue>();

    public void Load(string projectPath)
    {
        TF.Argument.IsNull(projectPath);

        string? directoryName = Path.GetDirectoryName(projectPath);

        TF.Variable.IsNull(directoryName);

        IEnumerable<MarkableInfo> list = TableFile.Open<MarkableInfo>(PathCombiner.Combine(directoryName, FileName));

        // The file is read first, then every rule is reset to its registered defaults, and only
        // then are the file's values applied.
        RestoreDefaults();

        foreach (MarkableInfo info in list)
        {
            foreach (MarkableInfo me in MarkList)
            {
                // Entries are matched by Text, not by type. A file entry updates every registered
                // rule with the same text, and unmatched entries are ignored.
                if (info.Text != me.Text)
                {
                    continue;
                }

                me.Mask            = info.Mask;
                me.IsDoAutoMarking = info.IsDoAutoMarking;
            }
        }
    }

    private void RestoreDefaults()
    {
        foreach (MarkableInfo markableInfo in MarkList)
        {
            if (_registeredDefaults.TryGetValue(markableInfo, out DefaultValue defaultValue))
            {
                TF.Variable.IsNull(defaultValue);

                markableInfo.Mask            = defaultValue.Mask;
                markableInfo.IsDoAutoMarking = defaultValue.IsDoAutoMarking;
            }
        }
    }

    public void LoadDefaultSettingsToProject(string projectPath)
    {
        TF.Argument.IsNull(projectPath);

        string? directoryName = Path.GetDirectoryName(projectPath);

        TF.Variable.IsNull(directoryName);

        string projectFilePath = PathCombiner.Combine(directoryName, FileName);

        // An existing project file is never replaced. A missing one is copied from the settings,
        // and if that source is missing too, the current rules are written out. Load runs in every
        // case.
        if (!File.Exists(projectFilePath))
        {
            try
            {
                _directories.CopyFileFromSettingsTo(projectFilePath);
            }
            catch (FileNotFoundException _)
            {
                Save(projectPath);
            }
        }

        Load(projectPath);
    }

    public void Save(string projectPath)
    {
        TF.Argument.IsNull(projectPath);

        try
        {
            string? directoryName = Path.GetDirectoryName(projectPath);

            TF.Variable.IsNull(directoryName);

            string fileName = PathCombiner.Combine(directoryName, FileName);

            TableFile.Save(MarkList, fileName);
        }

        catch (DirectoryNotFoundException) { }

        catch (Exception e)
        {
            string message = string.Format(CaeProjectLocalizationDictionary.НевозможноЗаписатьФайл__0__.GetLocalizedString(), projectPath);

            ExceptionLogger.Log(exception: e, message);
        }
    }
}
