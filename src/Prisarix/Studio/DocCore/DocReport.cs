/*
 * A serializable report item whose tree children are the DocPattern it follows and a data node
 * holding saved records. DocRecords lives in memory only. SaveDocument copies it into the data
 * node before serializing, and LoadDocument rebuilds it from that node after deserializing,
 * matching saved values to the pattern's document columns by name. GetRows flattens the records
 * into rows of visible columns.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;

namespace Prisarix.Studio.DocCore
{
  [Prisarix.Studio.Reflection.ItemSerializable]
  public class DocReport
    : Prisarix.Studio.Tree.ItemComposite
  {
    public List<DocRecord> DocRecords { get; set; } = new List<DocRecord>();
    public DocReport()
    {
      Text = Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Документ);
    }
    public DocReport(string docType)
      : this()
    {
      Type = docType;
    }
    public DocReport(string docType, DocPattern pattern)
      : this(docType)
    {
      Children.Add(pattern);
    }
    [Prisarix.Studio.Reflection.ItemPropertySerializable]
    public string Type { get; set; }
    public DocPattern Pattern
    {
      get
      {
        return this.GetChild<DocPattern>();
      }
    }
    /// <summary>
    /// Creates and attaches an empty data node on first access, so reading this property can change
    /// Children.
    /// </summary>
    public DocReportDataItem Data
    {
      get
      {
        var item = this.GetChild<DocReportDataItem>();
        if (item != null)
          return item;
        item = new DocReportDataItem();
        Children.Add(item);
        return item;
      }
    }
    private void SaveFieldsItems()
    {
      var dataItem = Data;
      dataItem.Children.Clear();
      foreach (var docRecord in DocRecords)
      {
        dataItem.Children.Add(docRecord.GetItem());
      }
    }
    /// <summary>
    /// Saved values whose column name the pattern's record does not have are skipped. Fields
    /// without a saved value are left untouched.
    /// </summary>
    private void LoadFieldsItems()
    {
      DocRecords = new List<DocRecord>();
      var items = Data.Children.OfType<DocRecordItem>();
      // ReSharper disable LoopCanBeConvertedToQuery
      foreach (var fieldItem in items)
      {
        var record = new DocRecord(Pattern.Document);
        foreach (var recFieldItem in fieldItem.Children.OfType<DocRecordFieldItem>()) {
          var field = record[recFieldItem.ColumnName];
          if (field != null)
            field.StringValue = recFieldItem.Value;
        }
        DocRecords.Add(record);
      }
      // ReSharper restore LoopCanBeConvertedToQuery
    }
    public void SaveDocument(string docFileName)
    {
      SaveFieldsItems();
      Prisarix.Studio.Reflection.ItemSerializer.Serializer.Save(docFileName, this);
    }
    public static DocReport LoadDocument(string docFileName)
    {
      // Returns null when the file does not deserialize to a DocReport.
      var report = Prisarix.Studio.Reflection.ItemSerializer.Serializer.Load(docFileName) as DocReport;
      if (report == null)
        return null;
      report.LoadFieldsItems();
      return report;
    }
    /// <summary>
    /// Expects each record's Fields in the same order as the pattern's document columns. Hidden
    /// columns are skipped, so with columns A, hidden B and C, a row gets A and C in cells 0 and 1.
    /// </summary>
    public List<Prisarix.Utils.IRow> GetRows()
    {
      var rows = new List<Prisarix.Utils.IRow>();
      var documentColumnItems = Pattern.Document.GetChildren<PatternDocumentColumnItem>();
      var length = documentColumnItems.Count(col => col.Visible);
      foreach (var rec in DocRecords)
      {
        var row = new Prisarix.Utils.Row(length);
        var colInd = 0;
        for (var i = 0; i < documentColumnItems.Count; i++)
        {
          if (documentColumnItems[i].Visible)
          {
            row.Cells[colInd].Value = rec.Fields[i].StringValue;
            colInd++;
          }
        }
        rows.Add(row);
      }
      return rows;
    }
  }
}
