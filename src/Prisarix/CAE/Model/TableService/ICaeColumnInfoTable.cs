/*
 * Untyped view of a file-backed table: its rows, row type, file name and captions, plus Save and
 * Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.CAE.Model.TableService {
  public interface ICaeColumnInfoTable {
    IList RecordList { get; }

    Type TypeOfRecord { get; }

    string FileName { get; }

    void AddNewRecord(object obj);

    string Description { get; }
    string TableName { get; }

    void Save();
    void Load();
  }
}
