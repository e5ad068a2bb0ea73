/*
 * Defines a placeholder table for the not-assigned case. A record type exposes a double argument
 * and a double value as two columns. A single shared table instance carries only a localized name
 * and description, a file name and the NOT_ASSIGNED enum tag.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130
{
  public class NotAssignedRecord : ArgValRecord<double, double>
  {
    [ColumnInfo(Name = "Аргумент", Text = Sp130LocalizationDictionary.Аргумент, Width = 8, ColumnNumber = 1)]
    public double Arg
    {
      get => Argument;
      set => Argument = value;
    }

    [ColumnInfo(Name = "Значение", Text = PlatformLocalizationDictionary.Значение, Width = 8, ColumnNumber = 2)]
    public double Value
    {
      get => ArgValue;
      set => ArgValue = value;
    }
  }

  public sealed class NotAssignedTable : RangeDoubleTable<NotAssignedRecord>
  {
    /// <summary>
    /// The static constructor runs once, before Instance is first read, so every caller gets the
    /// same object.
    /// </summary>
    static NotAssignedTable()
    {
      Instance = new NotAssignedTable();
    }

    public static NotAssignedTable Instance { get; }


    /// <summary>
    /// Private, so Instance stays the only object of this type. The name and the description both
    /// come from the same localized key.
    /// </summary>
    private NotAssignedTable()
    {
      IsInterpolate       = false;
      TableName           = CaeProjectLocalizationDictionary.Нет.GetLocalizedString();
      Description         = CaeProjectLocalizationDictionary.Нет.GetLocalizedString();
      FileName = "NotAssigned.xml";
    }


    public override SpTableEnum SpTable => SpTableEnum.NOT_ASSIGNED;

    public override string ToString()
    {
      return TableName;
    }
  }
}
