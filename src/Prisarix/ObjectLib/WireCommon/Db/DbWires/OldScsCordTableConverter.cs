/*
 * Converts every DbScsCord object in the given source into an ElWire in the wire table and removes
 * each cord it converts. Each wire gets an ElWireMark that is looked up by mark name plus wire
 * category; a mark is created in the mark table when none matches. Existing marks are indexed once
 * up front, and GetCordMark adds each new mark to the same dictionary, so cords sharing a series
 * and category reuse one mark. CreateNewWire records each old cord id and its new wire id in
 * DbWireConverterToElWires.CordIdCashe for later lookups.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    /// <summary>
    /// Конвертация и удаление старой таблицы кабелей сц
    /// </summary>
    [Obsolete]
    internal sealed class OldScsCordTableConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // The id map is reset before the empty check, so an empty source still leaves an empty
            // map rather than entries from an earlier run.
            DbWireConverterToElWires.CordIdCashe = new Dictionary<int, int>();

            if (dataTypedSource.DataObjects.Count == 0)
            {
                return;
            }

            IDataTypedSource wireMarkTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWireMark)];
            IDataTypedSource wireTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWire)];

            Dictionary<string, ElWireMark> exsistMarks = new Dictionary<string, ElWireMark>();

            foreach (IDataObject item in wireMarkTable.DataObjects)
            {
                if (item.Object is ElWireMark elMark)
                {
                    // Keys join MarkNameMain with the category name; the first mark seen for a key
                    // wins and later duplicates are ignored.
                    string hash = elMark.MarkNameMain + elMark.WireCategory.ToString();
                    if (!exsistMarks.ContainsKey(hash))
                    {
                        exsistMarks.Add(hash, elMark);
                    }
                }
            }

            IProgressShower progressShower = ProgressShowerCreator.CreateSynchronousInstance(new ProgressBarOptions
            {
                HeaderText = string.Format(WireCommonLocalizationDictionary.КонвертированиеКабелей__0_.GetLocalizedString(), dataTypedSource.Text),
                ProgressMaximum = dataTypedSource.DataObjects.Count
            });

            // Typed-source updates are bracketed around the whole batch of adds and removals.
            dataTypedSource.DataSource.BeginUpdateTypedSources();
            progressShower.Start(state =>
            {
                // The loop runs over a snapshot, so RemoveDataObject can shrink the source without
                // disturbing the enumeration.
                var list = new List<IDataObject>();
                list.AddRange(dataTypedSource.DataObjects);
                foreach (IDataObject dataObject in list)
                {
                    state.ProgressText = dataObject.Text;
                    if (dataObject.Object is DbScsCord verStruct)
                    {
                        var cordMakr = GetCordMark(ref exsistMarks, verStruct, wireMarkTable);
                        // A cord whose mark could not be saved is left in the source and does not
                        // advance the progress value.
                        if (cordMakr is not null)
                        {
                            CreateNewWire(cordMakr, verStruct, wireTable);
                            dataTypedSource.RemoveDataObject(dataObject);
                            state.ProgressValue++;
                        }
                    }
                }
            });
            dataTypedSource.DataSource.EndUpdateTypedSources();
        }

        private void CreateNewWire(ElWireMark cordMark, DbScsCord cord, IDataTypedSource wireTable)
        {
            var dataObject = wireTable.AddNewDataObject();
            var newWire = dataObject.Object as ElWire;
            newWire.DbName = cord.DbName;
            newWire.ShortName = cord.ShortName;
            newWire.WireMark = cordMark;
            newWire.DbDescription = cord.DbComment;
            newWire.IsAutoSpecDescription = false;
            newWire.DbSpecDescription = cord.DbSpecDescription;
            newWire.DbCode = cord.DbCode;
            newWire.Manufacturer = cord.Manufacturer;
            newWire.CableSystemType = cord.CableSystemType;
            // A pair-category mark copies the pair count; any other category gets a conductor
            // count instead.
            if (cordMark.WireCategory == DbWireCategory.PAIR)//парная
            {
                newWire.ConductorsPairNumber = cord.CordPairCount;
            }
            else//проводная
            {
                // If there is no conductor count, it is derived from pairs: a cord with 0
                // conductors and 4 pairs gets 8.
                if (cord.CordCordCount > 0)
                    newWire.ConductorsNumberL = cord.CordCordCount;
                else
                    newWire.ConductorsNumberL = cord.CordPairCount * 2;
            }

            newWire.Diameter = cord.Diameter;
            newWire.Mass = cord.Mass;
            newWire.CountPerBox = cord.CountPerBox;
            newWire.Zr = cord.Resistance;
            newWire.DbImageRef = cord.DbImageRef;
            dataObject.SaveObject(newWire);
            // The object is read back after saving, and the id mapping is recorded only if it is
            // an ElWire.
            newWire = dataObject.Object as ElWire;
            if (newWire is not null)
            {
                // Dictionary.Add throws if the same cord DbId is converted twice within one run.
                DbWireConverterToElWires.CordIdCashe.Add(cord.DbId, newWire.DbId);
            }
        }

        private ElWireMark? GetCordMark(ref Dictionary<string, ElWireMark> existMarks, DbScsCord cord, IDataTypedSource markTable)
        {
            string markText = string.Empty;
            // EnvType values other than CUPRUM and OPTIC keep PAIR and an empty mark text.
            DbWireCategory last = DbWireCategory.PAIR;
            switch (cord.EnvType)
            {
                case CordTypeEnum.CUPRUM:
                    last = DbWireCategory.PAIR;
                    markText = WireCommonLocalizationDictionary.Медный.GetLocalizedString();
                    break;

                case CordTypeEnum.OPTIC:
                    last = DbWireCategory.OPTIC;
                    markText = WireCommonLocalizationDictionary.Оптический.GetLocalizedString();
                    break;
            }
            // The cord series is preferred as the mark name; with an empty series, an OPTIC cord
            // uses the localized optic text.
            string markName = string.IsNullOrEmpty(cord.DbSeries) ? markText : cord.DbSeries;

            // The key is built the same way as in Convert, e.g. a series name followed by "OPTIC".
            string hashExist = markName + last.ToString();

            existMarks.TryGetValue(hashExist, out ElWireMark cordMakr);
            if (cordMakr is not null)
            {
                return cordMakr;
            }
            else
            {
                cordMakr = new ElWireMark
                {
                    WireCategory = last,
                    MarkName = markName,
                    DbDocument = cord.Standart
                };

                var res = markTable.AddNewDataObject();
                res.SaveObject(cordMakr);
                cordMakr = res.Object as ElWireMark;
                if (cordMakr is not null)
                {
                    // The new mark is cached so that later cords with the same name and category
                    // reuse it instead of creating another.
                    existMarks.Add(hashExist, cordMakr);
                }
            }
            return cordMakr;
        }

        public int PriorityLevel => 2;
    }
}
