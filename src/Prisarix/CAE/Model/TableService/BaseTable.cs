/*
 * Generic table of Rec rows. It gives the TableFile base its path, rows and row type from
 * FileName, RecordList and Rec, and it also exposes itself as an ICaeColumnInfoTable.
 */
using Prisarix.CAE.Model.Localization;
using Prisarix.Kit.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.CAE.Model.TableService {
  public abstract class BaseTable<A, V, Rec> : TableFile, ICaeColumnInfoTable where Rec : BaseRecord {
    public string FileName { get; protected set; } = string.Empty;

    public System.Collections.Generic.List<Rec> RecordList { get; } = new System.Collections.Generic.List<Rec>();

    public System.Type TypeOfRecord { get; } = typeof(Rec);

    public abstract System.Collections.Generic.List<A> Args { get; }

    public abstract System.Collections.Generic.List<V> Values { get; }

    public override string ToString() {
      // Returns an empty string instead of null when TableName is unset.
      return TableName ?? string.Empty;
    }

    [ColumnInfo(Text = CaeModelLocalizationDictionary.ОписаниеТаблицы, ColumnNumber = 2, Width = 3)]
    public virtual string Description { get; set; }

    [ColumnInfo(Text = KitLocalizationDictionary.ИмяТаблицы, ColumnNumber = 1, Width = 1)]
    public virtual string TableName { get; set; }

    public void AddNewRecord(object obj) {
      // Objects that are not a Rec, null included, are ignored without error.
      if (obj is Rec rec) {
        RecordList.Add(rec);
      }
    }

    /// <summary>
    /// The untyped interface view returns the same list, so records added through either side are
    /// shared.
    /// </summary>
    System.Collections.IList ICaeColumnInfoTable.RecordList => RecordList;

    protected override string TablePath => FileName;

    protected override System.Collections.IList TableRows => RecordList;

    protected override System.Type TableRowType => TypeOfRecord;
  }
}
