/*
 * Builds an LtLightCurve of LtKccRecord entries from a spreadsheet. Rows 0, 1 and 2 hold ceiling,
 * wall and floor reflection coefficients in percent, from column 1 on. Each later row holds a room
 * index in column 0, followed by one factor per coefficient column. GetCurveFromXls checks the
 * shape, GetActivityFactors collects the room rows into a dictionary, and GetActivityRecords forms
 * one record per room index and column. The curve is named after the file without its extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.DocumentReport;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.ESN.Db.KCC
{
    internal class XlsToXmlKccConverter
    {
        internal static LtLightCurve GetCurveFromXls(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            List<IRow> excelRowList = ((IExcelGenerator)new CaeTableGenerator()).Read(filePath);
            // A sheet of four rows or fewer is rejected, so at least two room-index rows must
            // follow the three coefficient rows.
            if (excelRowList.Count <= 4)
                throw new Exception(ElsLocalizationDictionary.НеВерныйФорматФайла.GetLocalizedString());

            List<double> ceilingCoefList = GetCoefList(excelRowList[0]);
            List<double> wallCoefList = GetCoefList(excelRowList[1]);
            List<double> floorCoefList = GetCoefList(excelRowList[2]);

            // All three coefficient rows must have the same column count, since record i reads
            // index i from each of them.
            if (ceilingCoefList.Count != wallCoefList.Count ||
                wallCoefList.Count != floorCoefList.Count)
                throw new Exception(ElsLocalizationDictionary.НеВерныйФорматФайла.GetLocalizedString());

            Dictionary<double, List<double>> activityFactors = GetActivityFactors(excelRowList);
            List<LtKccRecord> activityRecords = GetActivityRecords(ceilingCoefList, wallCoefList,
                floorCoefList, activityFactors);

            LtLightCurve kccCurve = new LtLightCurve();
            string name = Path.GetFileNameWithoutExtension(fileName);
            kccCurve.CurveName = name;
            kccCurve.KccFileName = fileName;
            kccCurve.FactorList.AddRange(activityRecords);
            return kccCurve;
        }

        private static List<LtKccRecord> GetActivityRecords(IReadOnlyList<double> ceilingCoefList, 
            IReadOnlyList<double> wallCoefList, IReadOnlyList<double> floorCoefList, 
            Dictionary<double, List<double>> activityFactors)
        {
            List<LtKccRecord> list = new List<LtKccRecord>();

            // Records come out grouped by room index in the dictionary's enumeration order, one
            // per coefficient column. For example, 2 room rows and 3 columns give 6 records.
            foreach (KeyValuePair<double, List<double>> item in activityFactors)
            {
                for (int i = 0; i < ceilingCoefList.Count; i++)
                {
                    // A room row shorter than the coefficient rows makes item.Value[i] throw
                    // ArgumentOutOfRangeException. Reflection percents become fractions, so 70
                    // turns into 0.7.
                    LtKccRecord record = new LtKccRecord
                    {
                        RoomIndex = item.Key,
                        ActivityFactor = item.Value[i],
                        ReflCoefCeiling = ceilingCoefList[i] / 100,
                        ReflCoefWall = wallCoefList[i] / 100,
                        ReflCoefWSurface = floorCoefList[i] / 100
                    };
                    list.Add(record);
                }
            }

            return list;
        }

        private static Dictionary<double, List<double>> GetActivityFactors(IReadOnlyList<IRow> rows)
        {
            Dictionary<double, List<double>> factors = new Dictionary<double, List<double>>();
            for (int i = 3; i < rows.Count; i++)
            {
                IRow row = rows[i];
                // A repeated room index throws ArgumentException from Dictionary.Add, which aborts
                // the whole read.
                factors.Add(Converter.ToDouble(row.Columns[0]), GetCoefList(row));
            }
            return factors;
        }

        private static List<double> GetCoefList(IRow row)
        {
            List<double> coefList = new List<double>();
            // A row with only column 0 gives an empty list; column 0 itself is never included in
            // the result.
            if (row.Columns.Count <= 1) return coefList;
            for (int i = 1; i < row.Columns.Count; i++)
            {
                string? column = row.Columns[i];
                coefList.Add(Converter.ToDouble(column));
            }
            return coefList;
        }
    }
}
