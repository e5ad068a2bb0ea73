/*
 * Upgrades stored DbLtKiTable records from data whose branch version is below 19. Each record
 * whose DbName is in a fixed list gets CurveType Standart and is saved back; newer data and
 * objects of other types are left alone.
 */
using System;
using System.Linq;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    internal sealed class DbLtKiTableTypeConverter : IDbConverter
    {
        private readonly string[] _standartCurveNames =
        {
            "Г1", "Г2", "Г3", "Г4", "Д1", "Д2", "К1", "К2", "К3", "Л", "Л-Ш", "М", "Ш"
        }; 
        public void Convert(IDataTypedSource dataTypedSource)
        {
            Guard.ThrowIf.Argument.IsNull(dataTypedSource, "dataTypedSource");

            int branchVersion = dataTypedSource.DataSource.BranchVersion;
            // Преобразовывать только для версии до 19
            if (branchVersion >= 19)
            {
                return;
            }

            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                DbLtKiTable dbLtTable = dataObject.Object as DbLtKiTable;
                if (dbLtTable == null)
                {
                    continue;
                }

                // The match is exact and case-sensitive, since Contains uses default string
                // equality; a null DbName matches nothing.
                if (_standartCurveNames.Contains(dbLtTable.DbName))
                {
                    dbLtTable.CurveType = KiCurveType.Standart;
                    // Only matching records are saved; the others keep the CurveType they were
                    // loaded with.
                    dataObject.SaveObject(dbLtTable);
                }
            }
        }

        public int PriorityLevel
        {
            get { return 1; }
        }
    }

}
