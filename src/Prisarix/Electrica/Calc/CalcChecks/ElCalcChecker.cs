/*
 * Runs the post-calculation checks for electrical feeders and collects their results into a tree
 * of check containers. DoCheck picks the ElFider items from a list and builds one checker for
 * each. The checker's constructor reads the feeder's calculation result and its maximum
 * calculation data once. CheckFider clears the check container held by that data, then adds a
 * switching-device branch built by DoFiderChecks and a cable branch built by CheckWiresEx, and
 * finally recolors the root. Each Get...Check method fills one check from feeder and result
 * values, runs it and returns it, or returns null when it does not apply; null results are left
 * out of the tree.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc.CalcChecks.Checks;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using ElsEnums = Prisarix.ObjectLib.ESN.Db.ElsEnums;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc.CalcChecks
{
    /// <summary>
    /// Each instance serves a single feeder. The cable category containers it exposes are rebuilt
    /// on every CheckWiresEx call.
    /// </summary>
    public sealed class ElCalcChecker
    {
        /// <summary>
        /// Display name of the form substation\feeder: main owner "TP-1" and feeder "F3" give
        /// "TP-1\F3". It is copied into ObjName of most checks and into the delta-U check name.
        /// </summary>
        private readonly string _fiderName;

        private readonly ElFider _fider;

        /// <summary>
        /// Never null after construction. The check getters read it through an as-cast to
        /// ScsPwCalcResult, so they expect that type.
        /// </summary>
        private readonly IPwCalcResult _calcResult;

        /// <summary>
        /// Maximum calculation data of the feeder, or null if it is not a PcData. Every use goes
        /// through ?., so with null the checks are still computed but attached nowhere.
        /// </summary>
        private readonly PcData _calcData;

        public ElCalcChecker(ElFider fider)
        {
            // Rejects a null feeder before MainOwner and TitleName are read.
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));

            var mainSubstation = fider.MainOwner;
            _fiderName = mainSubstation.TitleName + @"\" + fider.TitleName;
            _fider = fider;

            // The feeder is read through the IElSupplyObject interface to reach its power
            // calculations and calculation result.
            var powerCalcObject = (IElSupplyObject)_fider;
            _calcData = powerCalcObject.GetPowerCalculations().GetMaxCalculationData() as PcData;
            _calcResult = powerCalcObject.CalcResult;
            // Checked after assignment, so a feeder without a calculation result is rejected here
            // rather than inside a getter.
            Guard.ThrowIf.Argument.IsNull(_calcResult, nameof(_calcResult));
        }


        /// <summary>
        /// Only ElFider items get a checker; other supply objects pass through untouched. Each
        /// feeder gets a fresh checker, so no state is shared between feeders.
        /// </summary>
        public static void DoCheck(IAcadNet net, IEnumerable<IElSupplyObject> powerCalcObjects)
        {
            foreach (var powerCalcObject in powerCalcObjects)
            {
                if (powerCalcObject is ElFider elFider)
                    new ElCalcChecker(elFider).CheckFider();
            }
        }

        /// <summary>
        /// Order matters: the old checks are cleared first, otherwise a repeated run would stack a
        /// second set of branches under the same container. The device branch is attached inside
        /// DoFiderChecks and the cable branch here, so the device branch always comes first.
        /// </summary>
        private void CheckFider()
        {
            _calcData?.CheckContainer.ClearChecks();
            DoFiderChecks();
            var cableCheck = DoCheckWiresEx();
            _calcData?.CheckContainer.Children.Add(cableCheck);
            // Recoloring the root last lets it reflect both branches just added.
            _calcData?.CheckContainer.SetTextColor();
        }

        /// <summary>
        /// Each device flag on the feeder adds its own group of checks, so a feeder with several
        /// devices, such as an automat and a UZO, gets both groups in one container. The container
        /// is attached even when it ends up with no children.
        /// </summary>
        private void DoFiderChecks()
        {
            var checkContainer = new ElCalcCheckContainer
            {
                Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.ПроверкиКоммутационныхАппаратов),
            };


            // Automat group: thermal current, start current, then short-circuit and dynamic
            // checks, then leakage.
            if (_fider.IsSafeAutomat)
            {
                var currentCheck = GetCurrentCheck(ElsEnums.ElFiderFillingEnum.AUTOMAT);
                if (currentCheck != null)
                    checkContainer.Children.Add(currentCheck);

                var startCurrentCheck = GetStartCurrentCheck(ElsEnums.ElFiderFillingEnum.AUTOMAT);
                if (startCurrentCheck != null)
                    checkContainer.Children.Add(startCurrentCheck);

                ElLeakICheck leakICheck;
                // Feeders of the FailureProtect type skip the minimum and maximum short-circuit
                // and dynamic-resistance checks, but the leakage check below still runs for them.
                if (_fider.FiderType != DbFider.FiderTypeEnum.FailureProtect)
                {
                    var minKzCheck = GetMinKzCheck(ElsEnums.ElFiderFillingEnum.AUTOMAT);
                    if (minKzCheck != null)
                        checkContainer.Children.Add(minKzCheck);

                    var maxKzCheck = GetMaxKzCheck(ElsEnums.ElFiderFillingEnum.AUTOMAT);
                    if (maxKzCheck != null)
                        checkContainer.Children.Add(maxKzCheck);

                    var dynResCheck = GetDynResCheck(ElsEnums.ElFiderFillingEnum.AUTOMAT);
                    if (dynResCheck != null)
                        checkContainer.Children.Add(dynResCheck);
                }

                leakICheck = GetLeakICheck(ElsEnums.ElFiderFillingEnum.AUTOMAT);
                if (leakICheck != null)
                    checkContainer.Children.Add(leakICheck);
            }

            // Knife switches get only the rated-current and dynamic-resistance checks; UZDP below
            // gets the same pair.
            if (_fider.IsKnifeSwitch)
            {
                var nominalCurrentCheck = GetNominalCurrentCheck(ElsEnums.ElFiderFillingEnum.KNIFE);
                if (nominalCurrentCheck != null)
                    checkContainer.Children.Add(nominalCurrentCheck);

                var dynResCheck = GetDynResCheck(ElsEnums.ElFiderFillingEnum.KNIFE);
                if (dynResCheck != null)
                    checkContainer.Children.Add(dynResCheck);
            }

            if (_fider.IsUzdp)
            {
                var nominalCurrentCheck = GetNominalCurrentCheck(ElsEnums.ElFiderFillingEnum.UZDP);
                if (nominalCurrentCheck != null)
                    checkContainer.Children.Add(nominalCurrentCheck);

                var dynResCheck = GetDynResCheck(ElsEnums.ElFiderFillingEnum.UZDP);
                if (dynResCheck != null)
                    checkContainer.Children.Add(dynResCheck);
            }

            // Fuses get the thermal current check and the maximum short-circuit check.
            if (_fider.IsSafeFuse)
            {
                var currentCheck = GetCurrentCheck(ElsEnums.ElFiderFillingEnum.FUSE);
                if (currentCheck != null)
                    checkContainer.Children.Add(currentCheck);

                var maxKzCheck = GetMaxKzCheck(ElsEnums.ElFiderFillingEnum.FUSE);
                if (maxKzCheck != null)
                    checkContainer.Children.Add(maxKzCheck);
            }

            // A UZO gets the rated-current check and the leakage check.
            if (_fider.IsUzo)
            {
                var nominalCurrentCheck = GetNominalCurrentCheck(ElsEnums.ElFiderFillingEnum.UZO);
                if (nominalCurrentCheck != null)
                    checkContainer.Children.Add(nominalCurrentCheck);


                var leakICheck = GetLeakICheck(ElsEnums.ElFiderFillingEnum.UZO);
                if (leakICheck != null)
                    checkContainer.Children.Add(leakICheck);
            }

            // A starter gets the rated-current check plus the fault-current bounds check, which
            // applies only to some starter types.
            if (_fider.IsStarter)
            {
                var nominalCurrentCheck = GetNominalCurrentCheck(ElsEnums.ElFiderFillingEnum.STARTER);
                if (nominalCurrentCheck != null)
                    checkContainer.Children.Add(nominalCurrentCheck);

                var startCurrentCheck = GetStarterCurrentCheck(ElsEnums.ElFiderFillingEnum.STARTER);
                if (startCurrentCheck != null)
                    checkContainer.Children.Add(startCurrentCheck);
            }

            // A frequency transformer gets only the power check.
            if (_fider.IsFrequenceTransformer)
            {
                var ElFreqTransPowerCheck = GetFreqTransPowerCheck(ElsEnums.ElFiderFillingEnum.FREQUENCY_TRANSFORMER);
                if (ElFreqTransPowerCheck != null)
                    checkContainer.Children.Add(ElFreqTransPowerCheck);
            }

            _calcData?.CheckContainer.Children.Add(checkContainer);
            // Color is set after the children are final; the container is already attached by
            // reference, so the parent sees the result.
            checkContainer.SetTextColor();
        }


        /// <summary>
        /// Returns null for an automat with no device or one whose Db has no heat guard, and for
        /// any type other than AUTOMAT or FUSE. Both branches fill the same fields: installed
        /// current, calculated current, the shell coefficient and the compensator flag.
        /// </summary>
        public ElCurrentCheck GetCurrentCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            var chk = new ElCurrentCheck
            {
                ObjName = _fiderName,
            };
            switch (aprType)
            {
                case ElsEnums.ElFiderFillingEnum.AUTOMAT:
                    if (_fider.SafeAutomat == null)
                        return null;
                    if (!_fider.SafeAutomat.Db.IsHeatGuard)
                        return null;
                    chk.CurrentInst = _fider.InstCurrent;
                    chk.Current = calcResult.Icalc;
                    chk.Kst = _fider.ShellKst;
                    chk.IsCompensator = _fider.IsCompensatorSlave;
                    chk.Check();
                    return chk;

                case ElsEnums.ElFiderFillingEnum.FUSE:
                    chk.CurrentInst = _fider.InstCurrent;
                    chk.Current = calcResult.Icalc;
                    chk.Kst = _fider.ShellKst;
                    chk.IsCompensator = _fider.IsCompensatorSlave;
                    chk.Check();
                    return chk;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Applies to automats only, and only when the feeder has a release breaker and the start
        /// current exceeds the calculated current. With IstartDp 40 and Icalc 40 the method returns
        /// null; with 120 and 40 it runs the check.
        /// </summary>
        public ElStartCurrentCheck GetStartCurrentCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            var chk = new ElStartCurrentCheck
            {
                ObjName = _fiderName,
            };

            if (aprType == ElsEnums.ElFiderFillingEnum.AUTOMAT)
            {
                if (!_fider.IsReleaseBreaker) return null;
                if (calcResult.IstartDp.Value <= calcResult.Icalc) return null;

                chk.StartCurrent = calcResult.IstartDp.Value;
                // With a fixed relay the minimum unlink current is used and Kmin is switched off.
                // Otherwise the set unlink current is checked together with the device's minimum
                // sensitivity.
                if (_fider.SafeAutomat.Db.CurrentChoice != ElsEnums.ElCurrentChoiseEnum.FixedRelay)
                {
                    chk.UnlinkCurrent = _fider.UnlinkCurrent;
                    chk.Kmin = _fider.SafeAutomat.Db.MinSensivity;
                    chk.UseKmin = true;
                }
                else
                {
                    chk.UnlinkCurrent = _fider.MinUnlinkCurrent;
                    chk.UseKmin = false;
                }

                chk.Check();
                return chk;
            }

            return null;
        }

        /// <summary>
        /// Automat-only, and requires a release breaker. The single-phase minimum short-circuit
        /// current is multiplied by 1000 before it goes into the check, so 0.85 becomes 850.
        /// </summary>
        public ElMinKzCheck GetMinKzCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            if (aprType == ElsEnums.ElFiderFillingEnum.AUTOMAT)
            {
                if (!_fider.IsReleaseBreaker) return null;

                var chk = new ElMinKzCheck
                {
                    СurrentKzOne = calcResult.KzResult.Ikz_min_1.Ikz * 1000,
                    UnlinkCurrent = _fider.UnlinkCurrent,
                    Kmax = _fider.SafeAutomat.Db.MaxSensivity
                };
                // For a fixed relay, Kmax keeps the device's maximum sensitivity only when the
                // minimum unlink current equals the unlink current within 0.00001. For example,
                // 100 and 160 give Kmax 1, while 100 and 100.000004 keep MaxSensivity.
                if (_fider.SafeAutomat.Db.CurrentChoice == ElsEnums.ElCurrentChoiseEnum.FixedRelay)
                {
                    chk.Kmax = _fider.MinUnlinkCurrent.EqualsWithEpsilon(_fider.UnlinkCurrent, 0.00001)
                        ? _fider.SafeAutomat.Db.MaxSensivity
                        : 1;
                }

                chk.Check();
                return chk;
            }

            return null;
        }

        /// <summary>
        /// Used for automats and fuses. A three-phase feeder is checked against the three-phase
        /// maximum short-circuit current, any other phase count against the single-phase one. The
        /// limit is the feeder's maximum switching current of the protective element.
        /// </summary>
        public ElMaxKzCheck GetMaxKzCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            var chk = new ElMaxKzCheck
            {
                ObjName = _fiderName,
            };
            if (aprType == ElsEnums.ElFiderFillingEnum.AUTOMAT || aprType == ElsEnums.ElFiderFillingEnum.FUSE)
            {
                var currentKzMax = _fider.PhaseCount == DbFider.PhaseCountEnum.THREE
                    ? calcResult.KzResult.Ikz_max_3.Ikz
                    : calcResult.KzResult.Ikz_max_1.Ikz;
                chk.CurrentKzMax = currentKzMax;
                chk.СurrentMaxLong = _fider.MaxSafeElementCommutation;
                chk.Check();
                return chk;
            }

            return null;
        }

        /// <summary>
        /// The device's dynamic withstand current Icm is compared with the shock current from the
        /// short-circuit result. Only AUTOMAT, KNIFE and UZDP get the check; other types return
        /// null.
        /// </summary>
        public ElDynResistanceOfAutomatCheck GetDynResCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            var chk = new ElDynResistanceOfAutomatCheck
            {
                ObjName = _fiderName,
            };
            switch (aprType)
            {
                case ElsEnums.ElFiderFillingEnum.AUTOMAT:
                case ElsEnums.ElFiderFillingEnum.KNIFE:
                case ElsEnums.ElFiderFillingEnum.UZDP:
                    chk.Icm = _fider.DynSafeResistance;
                    chk.IShock = calcResult.KzResult.Ishock;
                    chk.Check();
                    return chk;
            }

            return null;
        }

        /// <summary>
        /// Each device type reads its rated current from its own Db record and pairs it with the
        /// feeder's calculated current. Types not listed return null.
        /// </summary>
        public ElNominalCurrentCheck GetNominalCurrentCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            var chk = new ElNominalCurrentCheck
            {
                ObjName = _fiderName,
            };
            switch (aprType)
            {
                case ElsEnums.ElFiderFillingEnum.AUTOMAT:
                    chk.CurrentNominal = _fider.SafeAutomat.Db.NominalCur;
                    chk.Current = calcResult.Icalc;
                    chk.Check();
                    return chk;

                case ElsEnums.ElFiderFillingEnum.KNIFE:
                    chk.CurrentNominal = _fider.KnifeSwitch.Db.DbNominalCur;
                    chk.Current = calcResult.Icalc;
                    chk.Check();
                    return chk;

                case ElsEnums.ElFiderFillingEnum.UZDP:
                    chk.CurrentNominal = _fider.Uzdp.Db.DbNominalCur;
                    chk.Current = calcResult.Icalc;
                    chk.Check();
                    return chk;

                case ElsEnums.ElFiderFillingEnum.UZO:
                    chk.CurrentNominal = _fider.Uzo.Db.DbNominalCur;
                    chk.Current = calcResult.Icalc;
                    chk.Check();
                    return chk;

                case ElsEnums.ElFiderFillingEnum.STARTER:
                    chk.CurrentNominal = _fider.Starter.Db.DbNominalCur;
                    chk.Current = calcResult.Icalc;
                    chk.Check();
                    return chk;
            }

            return null;
        }

        /// <summary>
        /// Only starters whose Db device type is Elleds get this check. It takes the calculated
        /// current together with the starter's low and high fault-current bounds.
        /// </summary>
        public ElStarterCheck GetStarterCurrentCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            if (aprType == ElsEnums.ElFiderFillingEnum.STARTER)
            {
                if (_fider.Starter.Db.DbDeviceType != ElsEnums.ElDeviceTypeEnum.Elleds)
                    return null;
                var chk = new ElStarterCheck
                {
                    Icalc = calcResult.Icalc,
                    IStarterMax = _fider.Starter.Db.HightBoundFaultCurrent,
                    IStarterMin = _fider.Starter.Db.LowBoundFaultCurrent,
                };
                chk.Check();
                return chk;
            }

            return null;
        }

        /// <summary>
        /// Compares the rated power Pn from the frequency transformer's Db record with the
        /// installed power Pr of the calculation result.
        /// </summary>
        public ElFreqTransPowerCheck GetFreqTransPowerCheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            var chk = new ElFreqTransPowerCheck
            {
                ObjName = _fiderName,
            };
            if (aprType == ElsEnums.ElFiderFillingEnum.FREQUENCY_TRANSFORMER)
            {
                chk.Pn = _fider.FrequenceTransformer.Db.DbPower;
                chk.Pr = calcResult.Pinst;
                chk.Check();
                return chk;
            }

            return null;
        }

        /// <summary>
        /// UZO devices always get the leakage check; automats get it only when their Db reports
        /// HasUzo. The leakage current from the result is paired with the feeder's installed UZO
        /// current.
        /// </summary>
        public ElLeakICheck GetLeakICheck(ElsEnums.ElFiderFillingEnum aprType)
        {
            var calcResult = _calcResult as ScsPwCalcResult;
            var chk = new ElLeakICheck();
            switch (aprType)
            {
                case ElsEnums.ElFiderFillingEnum.AUTOMAT:
                case ElsEnums.ElFiderFillingEnum.UZO:
                    if (aprType == ElsEnums.ElFiderFillingEnum.AUTOMAT && !_fider.SafeAutomat.Db.HasUzo)
                        return null;
                    chk.LeakI = calcResult.LeakI;
                    chk.DeltaI = _fider.InstUzoCurrent;
                    chk.Check();
                    return chk;
            }

            return null;
        }


        /// <summary>
        /// Runs the cable checks without attaching them anywhere. Results are read afterwards
        /// through CableInstCurrentCheck, CableLongCurrentCheck, CableTemperatureCheck,
        /// CableDbAttachCheck and DeltaUCheck.
        /// </summary>
        public void CheckWires()
        {
            CheckWiresEx();
        }

        /// <summary>
        /// Called from CheckFider, which attaches the returned cable branch to the feeder's check
        /// container.
        /// </summary>
        private ElCalcCheckContainer DoCheckWiresEx()
        {
            return CheckWiresEx();
        }

        /// <summary>
        /// The four category containers and the delta-U check are recreated on every call, so
        /// results from an earlier call never mix in. Each cable summary gets its own four
        /// sub-containers titled with the summary's output name, and these are added to the
        /// categories only if they got children.
        /// </summary>
        private ElCalcCheckContainer CheckWiresEx()
        {
            _cableInstCurrentCheck = new ElCableCheckPrpContainer();
            _cableLongCurrentCheck = new ElCableCheckPrpContainer();
            _cableTemperatureCheck = new ElCableCheckPrpContainer();
            CableDbAttachCheck = new ElCableCheckPrpContainer();
            DeltaUCheck = new ElDeltaUCheck();
            _cableInstCurrentCheck.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.Ir__Iд_д_);
            _cableLongCurrentCheck.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.Iд_д__Iр_);
            _cableTemperatureCheck.Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.Tдоп_Tнагр);
            CableDbAttachCheck.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.CableInbase);

            //for cable summary
            var checkContainer = new ElCalcCheckContainer
            {
                Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.ПроверкиКабелей),
            };

            // Without a group net the empty cable branch is returned at once. DeltaUCheck then
            // stays unchecked, and the three filtered properties read null.
            if (_fider.FiderGroupNet == null)
                return checkContainer;
            foreach (var cabelSummary in _fider.FiderGroupNet.CableTable.CabelSummaryList)
            {
                // Per-summary buckets: installed-current, long-current, temperature and
                // cable-not-set checks, in that order.
                var containerILong = new ElCableCheckPrpContainer();
                var containerIlongCheck = new ElCableCheckPrpContainer();
                var containerTemperatureCheck = new ElCableCheckPrpContainer();
                var containerDbCheck = new ElCableCheckPrpContainer();

                var str = cabelSummary.SummaryOutName;
                containerILong.ExtraStr = str;
                containerIlongCheck.ExtraStr = str;
                containerTemperatureCheck.ExtraStr = str;
                containerDbCheck.ExtraStr = str;

                containerILong.Text = str;
                containerIlongCheck.Text = str;
                containerTemperatureCheck.Text = str;
                containerDbCheck.Text = str;

                // The as-cast gives null if the protecting object is not an ElFider. The
                // installed-current check is then skipped for this summary.
                var outFider = ElCableSummary.GetSafeFider(cabelSummary.CabelOut, _fider) as ElFider;
                foreach (var threadedCable in cabelSummary.CableList)
                {
                    // A cable row with no wire produces only a "cable not set" entry. The continue
                    // skips the load and temperature checks for it, since they read the wire's
                    // data.
                    if (threadedCable.WireCable == null)
                    {
                        var dbExistWireCheck = new ElWireExistingCheck(string.Format(LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.НеЗаданКабель__0_), threadedCable.ThreadInfoName))
                        {
                            ObjName = _fiderName,
                            IsWireExist = false,
                        };
                        dbExistWireCheck.Check();
                        containerDbCheck.Children.Add(dbExistWireCheck);
                        continue;
                    }

                    // The installed-current check needs an output feeder that has a heat-safe
                    // element. Otherwise only the long-current and temperature checks run for this
                    // cable.
                    if (outFider != null && outFider.HasHeatSafeElement)
                    {
                        var currentIlongCheck = new ElWireAprILongCheck
                        {
                            ObjName = _fiderName,
                            ILong = threadedCable.LongLoadCurrent,
                            Iinst = outFider.InstCurrent,
                        };
                        // The name suffix shows the wire name alone for a single cable and puts
                        // the count before it otherwise: 3 cables of NAME give " (3xNAME)".
                        if (threadedCable.CabelNumber == 1)
                            currentIlongCheck.CheckName += @" (" + threadedCable.WireCable.DbName + @")";
                        else
                            currentIlongCheck.CheckName += @" (" + threadedCable.CabelNumber + @"x" + threadedCable.WireCable.DbName + @")";
                        currentIlongCheck.Check();
                        containerILong.Children.Add(currentIlongCheck);
                    }

                    var currentCheck = new ElWireIlongCheck
                    {
                        ObjName = _fiderName,
                        ILong = threadedCable.LongLoadCurrent,
                        Icalc = threadedCable.CalcCurrent,
                    };
                    // Compensator-slave feeders use a safety coefficient of 1.3; otherwise the
                    // check's own default stays.
                    if (_fider.IsCompensatorSlave)
                        currentCheck.Ksafe = 1.3;
                    if (threadedCable.CabelNumber == 1)
                        currentCheck.CheckName += @" (" + threadedCable.WireCable.DbName + @")";
                    else
                        currentCheck.CheckName += @" (" + threadedCable.CabelNumber + @"x" + threadedCable.WireCable.DbName + @")";
                    currentCheck.Check();
                    containerIlongCheck.Children.Add(currentCheck);

                    var temperatureCheck = new ElWireTKzCheck
                    {
                        ObjName = _fiderName,
                        TPossible = threadedCable.WireCable.WireMarkSafe.IsolationMaterialSafe.TkzUseabilityMin,
                        THeat = threadedCable.Qk,
                    };
                    // The temperature check name carries the wire name without the cable count.
                    temperatureCheck.CheckName += @" (" + threadedCable.WireCable.DbName + @")";
                    temperatureCheck.Check();
                    containerTemperatureCheck.Children.Add(temperatureCheck);
                }

                containerDbCheck.SetTextColor();
                containerILong.SetTextColor();
                containerIlongCheck.SetTextColor();
                containerTemperatureCheck.SetTextColor();
                // Empty per-summary containers are dropped, so a summary with no findings in a
                // category adds no empty node there.
                if (containerDbCheck.Children.Count > 0)
                    CableDbAttachCheck.Children.Add(containerDbCheck);
                if (containerILong.Children.Count > 0)
                    _cableInstCurrentCheck.Children.Add(containerILong);
                if (containerIlongCheck.Children.Count > 0)
                    _cableLongCurrentCheck.Children.Add(containerIlongCheck);
                if (containerTemperatureCheck.Children.Count > 0)
                    _cableTemperatureCheck.Children.Add(containerTemperatureCheck);



                // The categories are recolored after each summary, so their color always matches
                // the children added so far.
                CableDbAttachCheck.SetTextColor();
                _cableInstCurrentCheck.SetTextColor();
                _cableLongCurrentCheck.SetTextColor();
                _cableTemperatureCheck.SetTextColor();
            }

            // Only categories that received at least one summary container go into the cable
            // branch.
            if (CableDbAttachCheck.Children.Count > 0)
                checkContainer.Children.Add(CableDbAttachCheck);
            if (_cableInstCurrentCheck.Children.Count > 0)
                checkContainer.Children.Add(_cableInstCurrentCheck);
            if (_cableLongCurrentCheck.Children.Count > 0)
                checkContainer.Children.Add(_cableLongCurrentCheck);
            if (_cableTemperatureCheck.Children.Count > 0)
                checkContainer.Children.Add(_cableTemperatureCheck);

            //for delta U
            if (_calcResult is ScsPwCalcResult calcRes)
            {
                // Delta-U is checked only for a ScsPwCalcResult. The name is extended after Check
                // with the feeder name and substation title, giving a suffix such as
                // ":TP-1\F3:TP-1".
                DeltaUCheck.U_up = calcRes.UpperDeltaU;
                DeltaUCheck.UFider = calcRes.FiderDeltaU;
                DeltaUCheck.Check();
                DeltaUCheck.CheckName += @":" + _fiderName + @":" + _fider.MainOwner.TitleName;
                checkContainer.Children.Add(DeltaUCheck);
            }


            // Recolored last so the branch reflects every category and the delta-U check.
            checkContainer.SetTextColor();

            return checkContainer;
        }

        #region cable summary
        private ElCableCheckPrpContainer _cableInstCurrentCheck;
        /// <summary>
        /// Returns null both before the first CheckWiresEx call and when no summary produced an
        /// installed-current check, so callers only need to test for null.
        /// </summary>
        public ElCableCheckPrpContainer CableInstCurrentCheck
        {
            get
            {
                if (_cableInstCurrentCheck == null)
                    return null;
                if (_cableInstCurrentCheck.Children.Count == 0)
                    return null;
                return _cableInstCurrentCheck;
            }
        }

        private ElCableCheckPrpContainer _cableLongCurrentCheck;
        /// <summary>
        /// Same rule as above: null until CheckWiresEx runs, and null while no long-current check
        /// was added.
        /// </summary>
        public ElCableCheckPrpContainer CableLongCurrentCheck
        {
            get
            {
                if (_cableLongCurrentCheck == null)
                    return null;
                if (_cableLongCurrentCheck.Children.Count == 0)
                    return null;
                return _cableLongCurrentCheck;
            }
        }

        private ElCableCheckPrpContainer _cableTemperatureCheck;
        /// <summary>
        /// Same rule: null until CheckWiresEx runs, and null while no temperature check was added.
        /// </summary>
        public ElCableCheckPrpContainer CableTemperatureCheck
        {
            get
            {
                if (_cableTemperatureCheck == null)
                    return null;
                if (_cableTemperatureCheck.Children.Count == 0)
                    return null;
                return _cableTemperatureCheck;
            }
        }

        /// <summary>
        /// Set by CheckWiresEx and, unlike the three properties above, returned even when empty. It
        /// is null only before the first call.
        /// </summary>
        public ElCableCheckPrpContainer CableDbAttachCheck { get; private set; }

        /// <summary>
        /// Created on each CheckWiresEx call; its voltage values are set and checked only when the
        /// result is a ScsPwCalcResult.
        /// </summary>
        public ElDeltaUCheck DeltaUCheck { get; private set; }
        #endregion cable summary
    }
}
