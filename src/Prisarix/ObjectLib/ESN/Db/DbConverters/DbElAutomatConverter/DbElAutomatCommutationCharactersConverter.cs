/*
 * Converts the old commutation characteristics of circuit breaker rows into their current
 * properties. The public Convert walks every DbElAutomat row for each old field, looks up the
 * linked description text by the stored id and passes it to the private Convert. That text is
 * split into lines, and each line is parsed into named values through CommutationValueFactory. The
 * values are grouped by setting current (Ir) into CommutationsCharacters. The first group updates
 * the original row and each further group goes into a clone of it, so one old breaker can become
 * several rows, one per setting current.
 */
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.KCC;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbElAutomatConverter
{
    /// <summary>
    /// Collects the values parsed for one setting current. Ics and Icm hold a single number each,
    /// while K, Im and Types gather every value found across all lines that share that current.
    /// </summary>
    internal sealed class CommutationsCharacters
    {
        public double Ics { get; set; }

        public double Icm { get; set; }

        public List<double> K { get; } = new List<double>();

        public List<double> Im { get; } = new List<double>();

        public List<string> Types { get; } = new List<string>();
    }

    public static class DbElAutomatCommutationCharactersConverter
    {
        #region Private constants

        /// <summary>
        /// These names are both the keys the factory accepts and the cases ParseCommutationsParams
        /// switches on.
        /// </summary>
        private const string FiderIr = "Ir";

        private const string FiderIm = "Im";

        private const string FiderK = "K";

        private const string FiderT = "T";

        private const string FiderIcs = "Ics";

        private const string FiderIcm = "Icm";

        #endregion

        #region Private

        /// <summary>
        /// A single stateless factory shared by every parse, so only the recognised names become
        /// typed values.
        /// </summary>
        private static readonly CommutationValueFactory ValueFactory = new CommutationValueFactory();
        private sealed class CommutationValueFactory : IValueFactory
        {
            #region IValueFactory

            /// <summary>
            /// Maps a value name to an empty typed value: Ir, Im, Ics, Icm and K become doubles and
            /// T becomes a string. Icu is created under the name Ics, so it fills the same field,
            /// and any other name yields null.
            /// </summary>
            PrsValue IValueFactory.CreateValue(string name)
            {
                if (name == FiderIr)
                    return new PrsDoubleValue(name);
                if (name == FiderIm)
                    return new PrsDoubleValue(name);
                if (name == FiderIcs)
                    return new PrsDoubleValue(FiderIcs);
                if (name == @"Icu")
                    return new PrsDoubleValue(FiderIcs);
                if (name == FiderIcm)
                    return new PrsDoubleValue(FiderIcm);
                if (name == FiderK)
                    return new PrsDoubleValue(name);
                if (name == FiderT)
                    return new PrsStringValue(name);

                return null;
            }

            #endregion
        }

        /// <summary>
        /// Разбор строки коммутационных характеристик из старых справочников
        /// </summary>
        /// <param name="commutationData">Исходная строка</param>
        /// <returns>Коллекция блоков</returns>
        private static List<PrsValue> ParseCommutationData(string commutationData)
        {
            // Null or empty input gives an empty list instead of being handed to the parser.
            if (string.IsNullOrEmpty(commutationData))
                return new List<PrsValue>();

            return ValueConverter.GetLineValues(ValueFactory, commutationData);
        }

        #endregion

        #region Public

        public static void Convert(IDataSource dataSource,
            Dictionary<IDataField, DataOldFieldNameAttributeBase> converters,
            IProgressState progressState)
        {
            progressState.ProgressHeaderText = Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.КонвертированиеБД_Автомат_коммутационныеХарактеристики_);
            IDataTypedSource ltTable = dataSource.DataTypedSources[typeof(DbElAutomat)];
            // The number of progress steps is rows times old fields. With 2 fields and 50 rows,
            // each converted row adds 1%. Skipped rows and rows without a value add nothing, so
            // the bar can stop short of 100.
            int explosionCount = converters.Sum((cnvr => ltTable.DataObjects.Count));
            double oneExplosionPercent = 100d / explosionCount;
            double currentPercent = 0;
            foreach (KeyValuePair<IDataField, DataOldFieldNameAttributeBase> cnvr in converters)
            {
                // Works on a copy of the row list because the inner Convert clones rows through
                // this same table while the pass is running.
                List<IDataObject> dataObjects = new List<IDataObject>();
                dataObjects.AddRange(ltTable.DataObjects);
                // Each old field is one update batch, and its column is dropped before the batch
                // ends.
                dataSource.BeginUpdateTypedSources();
                foreach (IDataObject automatDo in dataObjects)
                {
                    // Rows whose ChoiceType is BY_SEPARATE are left as they are. A null ChoiceType
                    // does not skip the row.
                    object choiceType = automatDo.GetSqlValue("ChoiceType");
                    if (choiceType != null &&
                        (AutomatValuesChoiceType) choiceType == AutomatValuesChoiceType.BY_SEPARATE)
                        continue;

                    object oldVal = automatDo.GetSqlValue(cnvr.Value.OldName);
                    if (oldVal != null)
                    {
                        // The old field holds an integer id into AutomatValuesScale, so the stored
                        // value must be a boxed int or the cast throws.
                        int oldValReal = (int) oldVal;
                        // Достать связанную запись из таблицы по ValueID
                        object str = dataSource.GetSqlValue("LongDescription", "AutomatValuesScale", oldValReal);
                        if (str != null)
                        {
                            Convert(automatDo, (string) str, ltTable);
                            currentPercent += oneExplosionPercent;
                            progressState.ProgressValue = (int)currentPercent;
                        }
                    }
                }

                // The old column and ChoiceType are dropped only after every row has been read,
                // since each read above depends on them.
                ltTable.RemoveSqlColumn(cnvr.Value.OldName);
                ltTable.RemoveSqlColumn("ChoiceType");
                dataSource.EndUpdateTypedSources();
            }
        }

        /// <summary>
        /// Returns without change unless the row wraps a DbElAutomat and the text is non-empty.
        /// Example: with groups keyed 16 and 25 and a row named "QF", the original row becomes "QF
        /// 16A" and a clone becomes "QF 25A". A group keyed -1 is not renamed and gets IsHeatR
        /// cleared.
        /// </summary>
        private static void Convert(IDataObject automatDo, string oldValue, IDataTypedSource dataSource)
        {
            if (!(((IItemObject)automatDo).Object is DbElAutomat) || string.IsNullOrEmpty(oldValue))
                return;

            var dictParams = ParseCommutationsParams(oldValue);
            var first = true;
            var name = String.Empty;
            foreach (var commParamList in dictParams)
            {
                // The first group reuses the original row. Every later group clones that row after
                // it has already been changed and saved, so the clone starts with the first
                // group's values, and any field this group does not set keeps them.
                IDataObject dtoToConvert = first ? automatDo : dataSource.CloneDataObject(automatDo);
                DbElAutomat automat = ((IItemObject)dtoToConvert).Object as DbElAutomat;
                if (automat != null)
                {
                    if (first)
                        name = automat.DbName;

                    // CurrentScale stores the key as text; the -1 key marks lines that had no Ir
                    // value.
                    automat.CurrentScale = DoubleParser.ToString(commParamList.Key);
                    if (automat.CurrentScale == "-1")
                        automat.IsHeatR = false;
                    else
                        automat.DbName = name + " " + commParamList.Key.ToInvariantString() + "A";
                    SetParamsToAutomat(automat, commParamList.Value);

                    ((IItemObject)dtoToConvert).SaveObject(((IItemObject)dtoToConvert).Object);
                    first = false;
                }
            }
        }

        /// <summary>
        /// Picks one release scheme by precedence. Any T value selects BY_CURVE with the first
        /// type; otherwise K values select BY_MULTIPLICITY, otherwise Im values select BY_CURRENT,
        /// and otherwise IsElMagR is turned off. Ics and Icm are copied in every case, as 0 when
        /// the text had none.
        /// </summary>
        private static void SetParamsToAutomat(DbElAutomat automat, CommutationsCharacters characters)
        {
            if (characters.Types.Count != 0)
            {
                //Характеристика сама зависит от типа выбранной кривой,
                //но т.к. при вводе коммут. характеристик выставляется "по кривой",
                //то и схема - по кривой
                automat.CurrentChoice = ElCurrentChoiseEnum.BY_CURVE;
                automat.AutomatCharReleaseType = characters.Types[0];
            }
            else if (characters.K.Count != 0)
            {
                automat.CurrentChoice = ElCurrentChoiseEnum.BY_MULTIPLICITY;
                automat.MultiplicityScale = CreateScale(characters.K);
            }
            else if (characters.Im.Count != 0)
            {
                automat.CurrentChoice = ElCurrentChoiseEnum.BY_CURRENT;
                automat.CurrentReleaseScale = CreateScale(characters.Im);
            }
            else
                automat.IsElMagR = false;

            automat.MaxCommutation = characters.Ics;
            automat.DynResistance = characters.Icm;
        }

        /// <summary>
        /// Sorts the list in place and joins it with slashes, so 5, 3, 10 gives "3/5/10" and an
        /// empty list gives an empty string. Each number uses the current culture's default double
        /// formatting.
        /// </summary>
        private static string CreateScale(List<double> values)
        {
            string ret = string.Empty;
            values.Sort();
            foreach (var val in values)
                ret += val.ToString() + "/";
            // Drops the slash added after the last value.
            if (ret.Length > 0)
                ret = ret.Remove(ret.Length - 1);
            return ret;
        }

        /// <summary>
        /// Разбивает переданную строку с коммутационными характеристиками на коллекцию пар CommutationsCharacters
        /// </summary>
        /// <param name="comParams">Строка коммутационных характеристик</param>
        /// <returns>Множество пар тока уставки(ключ) и коммутационных характеристик</returns>
        private static Dictionary<double, CommutationsCharacters> ParseCommutationsParams(string comParams)
        {
            // Keys are setting currents; -1 collects the lines that carry no Ir value.
            var ret = new Dictionary<double, CommutationsCharacters>();

            string[] separated = ValueConverter.GetLines(comParams).ToArray();
            foreach (string commutationParam in separated)
            {
                if (string.IsNullOrEmpty(commutationParam))
                    continue;

                // A line's values are first gathered in chars and merged into a group only once
                // the whole line is read, so Ir may appear anywhere in the line.
                List<PrsValue> commutations = ParseCommutationData(commutationParam);

                CommutationsCharacters chars = new CommutationsCharacters();
                // -1 means no Ir has been seen in this line yet. If a line holds several Ir
                // values, a group is created for each, but the line's other values go only to the
                // last one.
                double curScale = -1;
                foreach (PrsValue val in commutations)
                {
                    switch (val.Name)
                    {
                        case FiderIr:
                            // A value of an unexpected type is skipped, and continue moves on to
                            // the next value of the line; the other cases below do the same.
                            if (!(val is PrsDoubleValue))
                                continue;

                            curScale = ((PrsDoubleValue) val).Value;
                            // An Ir already seen on an earlier line keeps its existing group, so
                            // values from several lines merge into one group.
                            if (ret.ContainsKey(curScale))
                                continue;
                            ret.Add(((PrsDoubleValue) val).Value, new CommutationsCharacters());
                            break;
                        case FiderK:
                            if (!(val is PrsDoubleValue))
                                continue;

                            chars.K.Add(((PrsDoubleValue) val).Value);
                            break;
                        case FiderIm:
                            if (!(val is PrsDoubleValue))
                                continue;

                            chars.Im.Add(((PrsDoubleValue) val).Value);
                            break;
                        case FiderT:
                            if (!(val is PrsStringValue))
                                continue;

                            chars.Types.Add(((PrsStringValue) val).Value);
                            break;
                        case FiderIcm:
                            if (!(val is PrsDoubleValue))
                                continue;

                            chars.Icm = ((PrsDoubleValue) val).Value;
                            break;
                        case FiderIcs:
                            if (!(val is PrsDoubleValue))
                                continue;

                            chars.Ics = ((PrsDoubleValue) val).Value;
                            break;
                        // Icu is read into Ics, as the factory also does.
                        case "Icu":
                            if (val is PrsDoubleValue)
                                chars.Ics = ((PrsDoubleValue) val).Value;
                            break;
                    }
                }

                //Если в строке не присутствует атрибут-идентификатор тока уставки,
                //то его привязываем к условно-нулевой ННН
                if (curScale.EqualsWithEpsilon(-1, 0.00001) && !ret.ContainsKey(curScale))
                    ret.Add(curScale, new CommutationsCharacters());

                CommutationsCharacters characters;
                // This lookup always succeeds, since the group was created either in the Ir case
                // or in the -1 step above.
                if (ret.TryGetValue(curScale, out characters))
                {
                    characters.K.AddRange(chars.K);
                    characters.Im.AddRange(chars.Im);
                    characters.Types.AddRange(chars.Types);
                    // Ics and Icm keep the first non-zero value met, so Ics 6000 and then 4500 for
                    // the same current leaves 6000. K, Im and Types append from every line, so K 5
                    // and then K 10 gives [5, 10].
                    if (characters.Ics.CompareTo(0d) == 0)
                        characters.Ics = chars.Ics;
                    if (characters.Icm.CompareTo(0d) == 0)
                        characters.Icm = chars.Icm;
                }
            }
            return ret;
        }

        #endregion
    }
}
