/*
 * Looks up a coefficient in a two-way table whose rows are keyed by an integer effective count and
 * whose nine value columns sit at fixed Ki points from 0.1 to 0.8. GetValue first scans every row
 * for a count equal to Neff and interpolates along Ki within that row. Failing that, it returns
 * zero below the smallest count and uses the top row above the largest. Between rows, it
 * interpolates along Ki in the neighbouring rows found by GetPredRecord and GetNextRecord, then
 * along Neff between those two results. A single interpolator instance is re-initialised for every
 * step.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.Extensions;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;
using System;

namespace Prisarix.RTM
{
    /// <summary>
    /// Rows are read through the inherited RecordList; apart from the reused interpolator, no state
    /// is kept between calls.
    /// </summary>
    public class RTM_T_1 : ArgValTable<T_1Arg, double, T_1Record>, IElectricalRecordContainer, ICaeColumnInfoTable
    {
        #region Protected Fields

        /// <summary>
        /// Ki abscissae shared by every row; entry i pairs with the i-th value GetValList returns,
        /// so both must keep the same length (nine) and order.
        /// </summary>
        protected double[] _kiArr;
        /// <summary>
        /// Reused by every interpolation in this class; each use calls Initialize and then sets
        /// Mode, so no points from an earlier step carry over.
        /// </summary>
        protected Studio.Interpolation.Interpolation _interpoliator;

        #endregion Protected Fields

        #region Constructors

        public RTM_T_1()
        {
            _kiArr = new double[]
            {   0.1,
                0.15,
                0.2,
                0.3,
                0.4,
                0.5,
                0.6, 
                0.7,
                0.8
            };

            _interpoliator = new Studio.Interpolation.Interpolation();
			FileName = "RTM_T_1.xml";
            Description = LocalizationManagerExtension.GetLocalizedString<Sp130LocalizationDictionary>(Sp130LocalizationDictionary.ЗначениеКоэффициентовРасчетнойНагрузкиКрДляПитающихСетейНапряжениемДо1000В);
            TableName = LocalizationManagerExtension.GetLocalizedString<Sp130LocalizationDictionary>(Sp130LocalizationDictionary.РТМТаблица1);
        }

        #endregion Constructors

        #region Public Properties

        public SpTableEnum SpTable
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion Public Properties

        #region Public Methods

        public override double GetValue(T_1Arg arg)
        {
            // A zero Ki or Neff returns 0 before any row is read.
            if (arg.Ki.EqualsWithEpsilon(0) || arg.Neff.EqualsWithEpsilon(0))
            {
                return 0;
            }

            double result = 0;
            // Starting values let the first row set both bounds; on an empty table minEff stays
            // int.MaxValue, so any positive Neff takes the Neff < minEff branch below and returns
            // 0.
            int minEff = int.MaxValue;
            int maxEff = 0;
            T_1Record maxRecord = null;

            for (int i = 0; i < RecordList.Count; i++)
            {
                var record = RecordList[i];

                // Neff is a double and the row count is an int, so the match uses an epsilon; if
                // several rows match, the value from the last one is kept.
                if (arg.Neff.EqualsWithEpsilon(record.EffectiveCountReceiver))
                {
                    double[] recordValArr = GetValList(record);
                    _interpoliator.Initialize(_kiArr, recordValArr);
                    _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
                    result = _interpoliator.CalcValue(arg.Ki);
                }

                // Both bounds are tested on every row, so a one-row table or rows out of order
                // still give the true range.
                if (minEff > record.EffectiveCountReceiver)
                {
                    minEff = record.EffectiveCountReceiver;
                }

                if (maxEff < record.EffectiveCountReceiver)
                {
                    maxEff = record.EffectiveCountReceiver;
                    maxRecord = record;
                }
            }

            // A non-zero exact-row result is returned at once; a zero result falls through to the
            // range checks.
            if (!result.EqualsWithEpsilon(0))
            {
                return result;
            }

            if (arg.Neff < minEff)
            {
                return 0;
            }

            // Above the largest count the top row is read at the given Ki, so Neff is clamped
            // rather than extrapolated: with rows up to 100 and Neff 150, the row-100 value at Ki
            // is returned. The fallback 1 is reached only when no row has a count above zero.
            if (arg.Neff > maxEff)
            {
                if (maxRecord != null)
                {
                    return GetMaxWithKi(arg.Ki, maxRecord);
                }

                return 1;
            }

            // Here minEff <= Neff <= maxEff and no exact match gave a non-zero value, so the rows
            // just below and just above Neff are taken.
            var predRecord = GetPredRecord(arg.Neff);
            var nextRecord = GetNextRecord(arg.Neff);

            var valArr1 = GetValList(predRecord);
            _interpoliator.Initialize(_kiArr, valArr1);
            _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
            var val1 = _interpoliator.CalcValue(arg.Ki);

            var valArr2 = GetValList(nextRecord);
            _interpoliator.Initialize(_kiArr, valArr2);
            _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
            var val2 = _interpoliator.CalcValue(arg.Ki);

            // This second pass interpolates along Neff. If rows 6 and 8 give val1 and val2 at Ki,
            // then Neff 7 lies halfway between them, and linear mode yields their mean.
            var predNeffArr = new double[2] { predRecord.EffectiveCountReceiver, nextRecord.EffectiveCountReceiver };
            var valArr = new double[2] { val1, val2 };

            _interpoliator.Initialize(predNeffArr, valArr);
            _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
            return _interpoliator.CalcValue(arg.Neff);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Returns the row with the smallest count strictly greater than currentNEff, or null if
        /// there is none; among equal counts the first row found is kept.
        /// </summary>
        private T_1Record GetNextRecord(double currentNEff)
        {
            T_1Record res = null;

            foreach (var record in RecordList)
            {
                if (currentNEff < record.EffectiveCountReceiver)
                {
                    if (res == null)
                    {
                        res = record;
                    }
                    else if (res.EffectiveCountReceiver > record.EffectiveCountReceiver)
                    {
                        res = record;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the row with the largest count strictly less than currentNEff, or null if there
        /// is none; among equal counts the first row found is kept.
        /// </summary>
        private T_1Record GetPredRecord(double currentNEff)
        {
            T_1Record res = null;

            foreach (var record in RecordList)
            {
                if (currentNEff > record.EffectiveCountReceiver)
                {
                    if (res == null)
                    {
                        res = record;
                    }
                    else if (res.EffectiveCountReceiver < record.EffectiveCountReceiver)
                    {
                        res = record;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Interpolates along Ki within one row; GetValue uses it when Neff lies beyond the largest
        /// count.
        /// </summary>
        private double GetMaxWithKi(double ki, T_1Record maxRecord)
        {
            double[] valArr = GetValList(maxRecord);
            _interpoliator.Initialize(_kiArr, valArr);
            _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
            return _interpoliator.CalcValue(ki);
        }

        /// <summary>
        /// The order must match _kiArr: Ki01 pairs with 0.1 and Ki08 with 0.8.
        /// </summary>
        private double[] GetValList(T_1Record record)
        {
            return new double[]
            {
                record.Ki01,
                record.Ki015,
                record.Ki02,
                record.Ki03,
                record.Ki04,
                record.Ki05,
                record.Ki06,
                record.Ki07,
                record.Ki08,
            };
        }

        #endregion Private Methods
    }
}
