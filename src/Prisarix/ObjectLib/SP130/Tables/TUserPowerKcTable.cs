/*
 * User table mapping double arguments to double coefficients, bound to an INamedTable whose Name
 * supplies TableName and the tail of the localized Description. LoadFrom fills the records once
 * from text data. Lookups use the RangeDoubleTable base with linear interpolation switched on.
 */
using Prisarix.Kit.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using System.Text;

namespace Prisarix.ObjectLib.SP130.Tables;

public sealed class TUserPowerKcTable : RangeDoubleTable<TUserKcPowerRecord>
{
    private readonly INamedTable _namedTable;

    private bool _isLoaded;

    public TUserPowerKcTable(INamedTable namedTable)
    {
        Guard.ThrowIf.Argument.IsNull(namedTable);
        _isLoaded = false;
        _namedTable = namedTable;
        IsInterpolate = true;
        FileName = "UserGroup.xml";
    }

    /// <summary>
    /// One-shot load. Empty data leaves _isLoaded false so a later call can still load, but a parse
    /// that throws still sets the flag and leaves the list cleared or partly filled.
    /// </summary>
    public void LoadFrom(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return;
        }

        if (_isLoaded)
        {
            return;
        }

        try
        {
            RecordList.Clear();
            foreach (var item in TableFile.OpenFromTextData(TypeOfRecord, data))
            {
                AddNewRecord(item);
            }
        }
        finally
        {
            _isLoaded = true;
        }
    }

    /// <summary>
    /// The setter is empty, so the name always comes from _namedTable.
    /// </summary>
    [ColumnInfo(Text = KitLocalizationDictionary.Таблица, ColumnNumber = 1, Width = 1)]
    public override string TableName { get => _namedTable.Name; set { } }

    [ColumnInfo(Text = CaeModelLocalizationDictionary.Описание, ColumnNumber = 2, Width = 3)]
    public override string Description
    {
        get
        {
            return LocalizationManagerExtension.GetLocalizedString<Sp130LocalizationDictionary>(Sp130LocalizationDictionary.ПользовательскиеКсДля) + " " + _namedTable.Name;
        }
        set
        {

        }
    }

    /// <summary>
    /// Records (10, 0.9) and (50, 0.7) give "[P=10 Kc=0.9] [P=50 Kc=0.7] " with a trailing space;
    /// an empty table gives "-".
    /// </summary>
    public override string ToString()
    {
        if (RecordList.Count == 0)
        {
            return "-";
        }

        var builder = new StringBuilder();
        foreach (var item in RecordList)
        {
            _ = builder.Append($"[P={item.Arg} Kc={item.Value}] ");
        }

        return builder.ToString();
    }
}
