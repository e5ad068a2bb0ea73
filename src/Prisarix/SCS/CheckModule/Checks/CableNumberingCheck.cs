/*
 * Detects cable numbers used more than once across all group ports in the net. Every cable record
 * of every group port goes into a dictionary keyed by its number, which remembers the first record
 * and the group port that holds it. A later record with the same number makes Add throw. That
 * exception is caught and turned into an error that names both records' cord marks and points at
 * both group ports.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks
{
    /// <inheritdoc />
    public sealed class CableNumberingCheck : ScsBaseCheck
    {
        /// <inheritdoc />
        public CableNumberingCheck(IAcadNet net) : base(net)
        {
            Text       = WireCommonLocalizationDictionary.ПроверкаНумерацииКабелей.GetLocalizedString();
            NameOfCheck = WireCommonLocalizationDictionary.ПроверкаНумерацииКабелей.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            var groupPortList = AcadNet.GetNodes<ScsGroupPort>();
            Dictionary<int, KeyValuePair<ScsCabelRecord, ScsGroupPort>> existDict = new Dictionary<int, KeyValuePair<ScsCabelRecord, ScsGroupPort>>();
            foreach (ScsGroupPort gp in groupPortList)
            {
                foreach (ScsCabelRecord cabRec in gp.CabRecList)
                {
                    int cabelNumber = cabRec.CabelNumber;
                    try
                    {
                        // Dictionary.Add throws ArgumentException when the key is already present,
                        // and that is the duplicate test. The first occurrence stays stored, so
                        // with three cables numbered 5 the second and third each report against
                        // the first.
                        existDict.Add(cabelNumber, new KeyValuePair<ScsCabelRecord, ScsGroupPort>(cabRec, gp));
                    }
                    catch (ArgumentException)
                    {
                        CountErrorObject++;
                        CaeCheckErrorObj errorObj = new CaeCheckErrorObj(
                            $"{WireCommonLocalizationDictionary.ПроверкаНумерацииКабелей_ДублированиеНумерацииКабелей.GetLocalizedString()}. " +
                            $"Номер кабеля: {cabelNumber} " +
                            $"1: {cabRec.UsingCordMark} " +
                            $"2: {existDict[cabelNumber].Key.UsingCordMark}");
                        errorObj.AddErrorObj(gp);
                        errorObj.AddErrorObj(existDict[cabelNumber].Value);
                        ErrorList.Add(errorObj);
                        continue;
                    }

                    // Only the first record with a given number counts as a success; each later
                    // record with that number counts as an error instead.
                    CountSuccObject++;
                }
            }
        }
    }
}
