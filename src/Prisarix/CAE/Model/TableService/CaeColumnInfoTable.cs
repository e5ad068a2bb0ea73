/*
 * Table of plain T objects kept in one file at FileName, read and written through TableFile.
 */
using System.Collections;

namespace Prisarix.CAE.Model.TableService {
  public class CaeColumnInfoTable<T> : ICaeColumnInfoTable where T : class, new() {
    public CaeColumnInfoTable(string fileName) {
      FileName = fileName;
      ValuesT = new System.Collections.Generic.List<T>();
    }

    public string Description { get; set; }

    public string TableName { get; set; }

    public string FileName { get; }

    public System.Collections.Generic.List<T> ValuesT { get; }

    public IList RecordList => ValuesT;

    public System.Type TypeOfRecord => typeof(T);

    public void Load() {
      // Clearing first makes Load replace rather than append, and a missing file yields an empty
      // table.
      ValuesT.Clear();
      if (!System.IO.File.Exists(FileName)) {
        return;
      }

      var values = Studio.Utils.TableFile.Open<T>(FileName);
      ValuesT.AddRange(values);
    }

    public void Save() {
      Studio.Utils.TableFile.Save(ValuesT, FileName);
    }

    public void AddNewRecord(object obj) {
      // Adds through the untyped IList view, so a non-null object that is not a T throws from the
      // underlying list.
      RecordList.Add(obj);
    }

    public override string ToString() {
      // A null or empty name falls back to object.ToString, which gives the type name.
      if (TableName != null && TableName.Length > 0) {
        return TableName;
      }
      else {
        return base.ToString();
      }
    }
  }
}
