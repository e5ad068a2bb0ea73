/*
 * Looks up a coefficient in a table whose rows are keyed by an integer effective count and whose
 * eight columns hold values at Ki points from 0.1 to 0.7. GetValue tries an exact row match on
 * Neff and interpolates along Ki. Otherwise it returns 0 below the smallest count, reads the top
 * row above the largest, or interpolates along Ki in the rows bracketing Neff and then along Neff
 * between them. Every step re-initialises the same interpolator.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.Extensions;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;
using System;

namespace Prisarix.RTM;

public class RTM_T_2 : ArgValTable<T_2Arg, double, T_2Record>, IElectricalRecordContainer, ICaeColumnInfoTable
{
    #region Protected Fields

    /// <summary>
    /// Ki grid for the eight value columns; it must stay in step with GetValList in both length and
    /// order.
    /// </summary>
    protected double[] _kiArr;
    /// <summary>
    /// Shared across steps and calls; Initialize followed by Mode is repeated before each
    /// CalcValue.
    /// </summary>
    protected Studio.Interpolation.Interpolation _interpoliator;

    #endregion Protected Fields

    #region Constructors

    public RTM_T_2()
    {
        _kiArr = new double[]
        {   0.1,
            0.15,
            0.2,
            0.3,
            0.4,
            0.5,
            0.6, 
            0.7
        };

        _interpoliator = new Studio.Interpolation.Interpolation();
		FileName = "RTM_T_2.xml";
        Description = LocalizationManagerExtension.GetLocalizedString<Sp130LocalizationDictionary>(Sp130LocalizationDictionary.ЗначениеКоэффициентовРасчетнойНагрузкиКрНаШинахННЦеховыхТрансформаторовИДляМагистральныхШинопроводовНапряжениемДо1КВ);
        TableName = LocalizationManagerExtension.GetLocalizedString<Sp130LocalizationDictionary>(Sp130LocalizationDictionary.РТМТаблица2);
    }

    #endregion Constructors

    #region Public Methods

    public override double GetValue(T_2Arg arg)
    {
        // Zero Ki or Neff yields 0 without touching the table.
        if (arg.Ki.EqualsWithEpsilon(0) || arg.Neff.EqualsWithEpsilon(0))
        {
            return 0;
        }

        double result = 0;
        // With no rows, minEff remains int.MaxValue and a positive Neff returns 0 at the
        // lower-bound check.
        int minEff = int.MaxValue;
        int maxEff = 0;
        T_2Record maxRecord = null;

        for (int i = 0; i < RecordList.Count; i++)
        {
            var record = RecordList[i];

            // The epsilon compares the double Neff with the integer count; a later matching row
            // overwrites an earlier result.
            if (arg.Neff.EqualsWithEpsilon(record.EffectiveCountReceiver))
            {
                var recordValArr = GetValList(record);
                _interpoliator.Initialize(_kiArr, recordValArr);
                _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
                result = _interpoliator.CalcValue(arg.Ki);
            }

            // Both bounds are tested on every row, so a one-row table or rows out of order still
            // give the true range.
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

        // Only a non-zero exact-match result ends the search here.
        if (!result.EqualsWithEpsilon(0))
        {
            return result;
        }

        if (arg.Neff < minEff)
        {
            return 0;
        }

        // Neff above the top count is clamped to the top row. For example, rows up to 50 and Neff
        // 80 return the row-50 value at Ki. The value 1 is returned only when no row has a
        // positive count.
        if (arg.Neff > maxEff)
        {
            if (maxRecord != null)
            {
                return GetMaxWithKi(arg.Ki, maxRecord);
            }

            return 1;
        }

        // Neff lies inside [minEff, maxEff] here, so neighbours are looked up strictly below and
        // strictly above it.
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

        // The final interpolation runs along Neff between the two neighbour counts: with counts 10
        // and 20 and Neff 12, the result lies one fifth of the way from val1 to val2 in linear
        // mode.
        var predNeffArr = new double[2] { predRecord.EffectiveCountReceiver, nextRecord.EffectiveCountReceiver };
        var valArr = new double[2] { val1, val2 };

        _interpoliator.Initialize(predNeffArr, valArr);
        _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
        return _interpoliator.CalcValue(arg.Neff);
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// The nearest row above: the smallest count strictly greater than currentNEff, or null if
    /// there is none.
    /// </summary>
    private T_2Record GetNextRecord(double currentNEff)
    {
        T_2Record res = null;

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
    /// The nearest row below: the largest count strictly less than currentNEff, or null if there is
    /// none.
    /// </summary>
    private T_2Record GetPredRecord(double currentNEff)
    {
        T_2Record res = null;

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
    /// Reads one row at the given Ki; used for Neff above the table's range.
    /// </summary>
    private double GetMaxWithKi(double ki, T_2Record maxRecord)
    {
        double[] valArr = GetValList(maxRecord);
        _interpoliator.Initialize(_kiArr, valArr);
        _interpoliator.Mode = Studio.Interpolation.InterpolationMode.Linear;
        return _interpoliator.CalcValue(ki);
    }

    /// <summary>
    /// Ki01 through Ki07 map in order onto 0.1 through 0.7 in _kiArr.
    /// </summary>
    private double[] GetValList(T_2Record record)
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
        };
    }

    #endregion Private Methods

    #region Public Properties

    public SpTableEnum SpTable
    {
        get { throw new Exception("The method or operation is not implemented."); }
    }

    #endregion Public Properties
}
