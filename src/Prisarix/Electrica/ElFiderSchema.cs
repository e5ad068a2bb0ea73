/*
 * Turns an ElFider's devices, calculation results and location into display strings for an
 * electrical schematic. A caller wraps a feeder in this class, calls FillSchemaData, then reads
 * the string properties. The properties are set only inside that call and inside ClearValues,
 * which it runs first. Each fill blanks every field and then copies values from the protection
 * device, the optional switching devices, the load and short-circuit results, and the parent block
 * and board. Anything that is absent stays empty. Most numbers are rounded to two decimals and
 * then formatted through DoubleParser.ToString.
 */
using System;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Поддержка вывода информации на электросхеме
    /// </summary>
    public class ElFiderSchema
    {
        /// <summary>
        /// The feeder whose data every fill reads. It is set once in the constructor. It must be
        /// non-null by the time FillSchemaData runs, because that method dereferences it with no
        /// check.
        /// </summary>
        private readonly ElFider _fider;

        /// <summary>
        /// Only stores the feeder. Every property keeps its initializer value until FillSchemaData
        /// is called.
        /// </summary>
        public ElFiderSchema(ElFider fider)
        {
            _fider = fider;
        }

        /// <summary>
        /// Resets the fields before each refill. The reactive and apparent power, the normative
        /// values and the starting current are reset here as well.
        /// </summary>
        void ClearValues()
        {
            // This list must name every property. A property left out here would keep the value
            // from an earlier fill whenever the next fill skips its branch.
            SchemaFider_Type = string.Empty;
            SchemaFider_Series = string.Empty;
            SchemaFider_Nku = string.Empty;
            SchemaFider_In = string.Empty;
            SchemaFider_Iinst = string.Empty;
            SchemaFider_Uzo = string.Empty;
            SchemaFider_Pinst = string.Empty;
            SchemaFider_Pcalc = string.Empty;
            SchemaFider_KTrip = string.Empty;
            SchemaFider_ITrip = string.Empty;
            SchemaFider_TTrip = string.Empty;
            SchemaFider_TypTrip = string.Empty;
            SchemaFider_Ilimit = string.Empty;
            SchemaFider_Icalc = string.Empty;
            SchemaFider_Ia = string.Empty;
            SchemaFider_Ib = string.Empty;
            SchemaFider_Ic = string.Empty;
            SchemaFider_Id = string.Empty;
            SchemaFider_Icm = string.Empty;
            SchemaWire_Istart = string.Empty;
            // The initializer sets this to "1", but here it becomes empty. After any fill with no
            // calculated current, CosPhi reads empty instead of "1".
            SchemaFider_CosPhi = string.Empty;
            SchemaWire_Kz1Min = string.Empty;
            SchemaWire_Kz2Min = string.Empty;
            SchemaWire_Kz3Min = string.Empty;
            SchemaWire_Kz1Max = string.Empty;
            SchemaWire_Kz2Max = string.Empty;
            SchemaWire_Kz3Max = string.Empty;
            SchemaWire_Fider_Pole = string.Empty;
            SchemaWire_Ikzshok = string.Empty;
            SchemaWire_Starter = string.Empty;
            SchemaWire_Starter_Pole = string.Empty;
            SchemaWire_Starter_Series = string.Empty;
            SchemaWire_Starter_Nku = string.Empty;
            SchemaWire_StarterIn = string.Empty;
            SchemaWire_StarterImin = string.Empty;
            SchemaWire_StarterImax = string.Empty;
            SchemaWire_Knife = string.Empty;
            SchemaWire_Knife_Pole = string.Empty;
            SchemaWire_Knife_Series = string.Empty;
            SchemaWire_Knife_Nku = string.Empty;
            SchemaWire_KnifeIn = string.Empty;
            SchemaWire_Uzdp = string.Empty;
            SchemaWire_Uzdp_Pole = string.Empty;
            SchemaWire_Uzdp_Series = string.Empty;
            SchemaWire_Uzdp_Nku = string.Empty;
            SchemaWire_UzdpIn = string.Empty;
            SchemaWire_Uzo = string.Empty;
            SchemaWire_Uzo_Pole = string.Empty;
            SchemaWire_Uzo_Series = string.Empty;
            SchemaWire_Uzo_Nku = string.Empty;
            SchemaWire_UzoIn = string.Empty;
            SchemaWire_UzoId = string.Empty;
            SchemaWire_Trans = string.Empty;
            SchemaWire_Trans_Series = string.Empty;
            SchemaWireTransP = string.Empty;
            SchemaWire_BlockType = string.Empty;
            SchemaWire_BlockNumber = string.Empty;
            SchemaWire_BoardType = string.Empty;
            SchemaWire_BoardLabel = string.Empty;
            SchemaWire_BoardNumber = string.Empty;
            SchemaFider_Phase_ABC = string.Empty;
            SchemaFider_Phase_L = string.Empty;
            Schema_DeltaU = string.Empty;
            Schema_FullDeltaU = string.Empty;
            SchemaWire_FV_Model = string.Empty;
            SchemaWire_FV_Series = string.Empty;
            SchemaWire_FV_Model_NKU = string.Empty;
            SchemaWire_FV_Un = string.Empty;
            SchemaWire_FV_Uc = string.Empty;
            SchemaWire_FV_In = string.Empty;
            SchemaWire_FV_Imax = string.Empty;
            SchemaWire_FV_Pole = string.Empty;
            SchemaFider_Qcalc = string.Empty;
            SchemaFider_Scalc = string.Empty;
            SchemaFider_Pcalc_norm = string.Empty;
            SchemaFider_Pinst_norm = string.Empty;
            SchemaFider_Cosf_norm = string.Empty;
            SchemaFider_Istart_norm = string.Empty;
            SchemaFider_Ip_norm = string.Empty;
            SchemaFider_Ia_norm = string.Empty;
            SchemaFider_Ib_norm = string.Empty;
            SchemaFider_Ic_norm = string.Empty;
        }

        public void FillSchemaData()
        {
            // Clearing first makes each fill independent of the one before. Any branch that is not
            // taken below leaves its fields empty.
            ClearValues();

            // The automat branch wins over the fuse branch. If both flags are set, only automat
            // data is shown. If IsSafeAutomat is true but SafeAutomat is null, control falls
            // through to the fuse test.
            if (_fider.HasSafeElement)
            {
                if (_fider.IsSafeAutomat && _fider.SafeAutomat != null)
                {
                    SchemaFider_Type = _fider.SafeAutomat.Db.DbName;
                    SchemaFider_Series = _fider.SafeAutomat.Db.DbSeries;
                    // The automat takes its NKU text from NameNcu. The fuse, starter, knife
                    // switch, UZDP and suppressor use NameConsistingOfNcu instead.
                    SchemaFider_Nku = _fider.SafeAutomat.Db.NameNcu;
                    SchemaFider_In = DoubleParser.ToString(_fider.SafeAutomat.Db.NominalCur, null);
                    // Iinst comes from the feeder's InstCurrent, not from the device catalog. It
                    // can therefore differ from the nominal current on the line above.
                    SchemaFider_Iinst = DoubleParser.ToString(_fider.InstCurrent, null);
                    SchemaWire_Fider_Pole = _fider.SafeAutomat.PoleCount.GetStringValue();

                    // HasCurrentReleaseScale holds one value per fill, so KTrip (Unregulated) and
                    // TypTrip (Characteristic) are never both filled.
                    if (_fider.HasCurrentReleaseScale == ElCurrentChoiseEnum.Unregulated)
                        SchemaFider_KTrip = DoubleParser.ToString(_fider.MultiplicityAutomatCoef, null);

                    // The trip current and trip time are shown only when positive. A zero or
                    // negative value leaves the field empty.
                    if (_fider.UnlinkCurrent > 0)
                        SchemaFider_ITrip = DoubleParser.ToString(_fider.UnlinkCurrent, null);
                    if (_fider.SafeAutomat.UnlinkTime > 0)
                        SchemaFider_TTrip = DoubleParser.ToString(_fider.SafeAutomat.UnlinkTime, null);
                    if (_fider.HasCurrentReleaseScale == ElCurrentChoiseEnum.Characteristic)
                        SchemaFider_TypTrip = _fider.SafeAutomat.AutomatCharReleaseType;

                    SchemaFider_Ilimit = DoubleParser.ToString(_fider.SafeAutomat.Db.MaxCommutation, null);
                }
                else if (_fider.IsSafeFuse && _fider.SafeFuse != null)
                {
                    // The fuse branch writes no trip fields. KTrip, ITrip, TTrip and TypTrip stay
                    // empty for a fuse.
                    SchemaFider_Type = _fider.SafeFuse.Db.DbName;
                    SchemaFider_Series = _fider.SafeFuse.Db.DbSeries;
                    SchemaFider_Nku = _fider.SafeFuse.Db.NameConsistingOfNcu;
                    SchemaFider_In = DoubleParser.ToString(_fider.SafeFuse.Db.NominalCur, null);
                    SchemaFider_Iinst = DoubleParser.ToString(_fider.InstCurrent, null);
                    SchemaWire_Fider_Pole = _fider.SafeFuse.PoleCount.GetStringValue();
                    SchemaFider_Ilimit = DoubleParser.ToString(_fider.SafeFuse.Db.MaxCommutation, null);
                }
            }

            // Only the flag is tested here. OvervoltageSuppressor and its Db must therefore be
            // non-null whenever IsOvervoltageSuppressor is true.
            if (_fider.IsOvervoltageSuppressor)
            {
                SchemaWire_FV_Model = _fider.OvervoltageSuppressor.Db.DbName;
                SchemaWire_FV_Series = _fider.OvervoltageSuppressor.Db.DbSeries;
                SchemaWire_FV_Model_NKU = _fider.OvervoltageSuppressor.Db.NameConsistingOfNcu;
                SchemaWire_FV_Un = DoubleParser.ToString(_fider.OvervoltageSuppressor.Db.DbVoltage, null);
                SchemaWire_FV_Uc = DoubleParser.ToString(_fider.OvervoltageSuppressor.Db.DbMaxVoltage, null);
                SchemaWire_FV_In = DoubleParser.ToString(_fider.OvervoltageSuppressor.Db.DischargeCurrent, null);
                SchemaWire_FV_Imax = DoubleParser.ToString(_fider.OvervoltageSuppressor.Db.MaxDischargeCurrent, null);
                SchemaWire_FV_Pole = _fider.OvervoltageSuppressor.PoleCount.GetStringValue();
            }

            // This uses the same InstUzoCurrent as SchemaWire_UzoId below, but it is not rounded.
            // It is gated on HasUzoElement rather than on IsUzo with a null check.
            if (_fider.HasUzoElement)
                SchemaFider_Uzo = DoubleParser.ToString(_fider.InstUzoCurrent, null);

            //считанные данные по нагрузке
            if (_fider.CalcResult.Icalc > 0)
            {
                //данные в щитке
                SchemaFider_Icalc = DoubleParser.ToString(Math.Round(_fider.CalcResult.Icalc, 2), null);
                // The whole load block is gated on Icalc > 0. With no calculated current, the
                // phase, leakage, power, CosPhi and normative fields all stay empty. The per-phase
                // values use their own ToString, not DoubleParser and not rounding.
                SchemaFider_Ia = _fider.CalcResult.SaDp.ToString();
                SchemaFider_Ib = _fider.CalcResult.SbDp.ToString();
                SchemaFider_Ic = _fider.CalcResult.ScDp.ToString();

                //нормативные
                SchemaFider_Ip_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.IcalcNormal, 2), null);
                // The normative phase values, unlike the measured ones above, are rounded and
                // formatted through DoubleParser.
                SchemaFider_Ia_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.SaNormal, 2), null);
                SchemaFider_Ib_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.SbNormal, 2), null);
                SchemaFider_Ic_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.ScNormal, 2), null);

                SchemaFider_Id = DoubleParser.ToString(Math.Round(_fider.CalcResult.LeakI, 2), null);
                // Inside the load block this field is never empty. A non-positive
                // DynSafeResistance shows "-" instead of a number.
                if (_fider.DynSafeResistance > 0)
                    SchemaFider_Icm = DoubleParser.ToString(Math.Round(_fider.DynSafeResistance, 2), null);
                else
                    SchemaFider_Icm = "-";

                // Installed power, calculated power and CosPhi are each rounded to two decimals on
                // their own.
                SchemaFider_Pinst = DoubleParser.ToString(Math.Round(_fider.CalcResult.Pinst, 2), null);
                SchemaFider_Pcalc = DoubleParser.ToString(Math.Round(_fider.CalcResult.Pcalc, 2), null);
                SchemaFider_CosPhi = DoubleParser.ToString(Math.Round(_fider.CalcResult.CosPhi, 2), null);

                //нормативные
                SchemaFider_Pinst_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.PinstNormal, 2), null);
                SchemaFider_Pcalc_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.PcalcNormal, 2), null);
                SchemaFider_Cosf_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.CosPhiNormal, 2), null);

                // Q = P·sqrt(1−cos²)/cos, which is P·tanφ. For example, P = 10 and cos = 0.8 give
                // sqrt(0.36) = 0.6, so Q = 10·0.6/0.8 = 7.5. A cos of zero magnitude yields Q = 0
                // instead of dividing by zero. A negative cos gives a negative Q.
                double qCalc = Math.Abs(_fider.CalcResult.CosPhi) < double.Epsilon ? 0 : _fider.CalcResult.Pcalc * Math.Sqrt(1 - _fider.CalcResult.CosPhi * _fider.CalcResult.CosPhi) / _fider.CalcResult.CosPhi;
                SchemaFider_Qcalc = DoubleParser.ToString(Math.Round(qCalc, 2), null);
                // Sp receives the unrounded P and Q. Rounding happens only once, on its result.
                SchemaFider_Scalc = DoubleParser.ToString(Math.Round(ElPowerCalculator.Sp(_fider.CalcResult.Pcalc, qCalc), 2), null);
            }

            // Both voltage-drop fields sit outside the load gate and are shown only when positive.
            // Schema_DeltaU takes FiderDeltaU and Schema_FullDeltaU takes DeltaU.
            if (_fider.CalcResult.FiderDeltaU > 0)
                Schema_DeltaU = DoubleParser.ToString(Math.Round(_fider.CalcResult.FiderDeltaU, 2), null);
            if (_fider.CalcResult.DeltaU > 0)
                Schema_FullDeltaU = DoubleParser.ToString(Math.Round(_fider.CalcResult.DeltaU, 2), null);

            // The starting current and its normative value are written on every fill, with no
            // gate. A zero is formatted rather than left empty.
            SchemaWire_Istart = DoubleParser.ToString(Math.Round(_fider.CalcResult.Istart, 2), null);
            SchemaFider_Istart_norm = DoubleParser.ToString(Math.Round(_fider.CalcResult.IstartNormal, 2), null);

            // Each short-circuit field is gated on its raw Ikz being positive. The displayed text
            // is the result's own IkzRoundVal, not a value formatted here. The shock current is
            // the exception: it is rounded and formatted in this method.
            ScsElKzResult tokKz = _fider.CalcResult.KzResult;
            if (tokKz.Ikz_min_1.Ikz > 0)
                SchemaWire_Kz1Min = tokKz.Ikz_min_1.IkzRoundVal;
            if (tokKz.Ikz_min_2.Ikz > 0)
                SchemaWire_Kz2Min = tokKz.Ikz_min_2.IkzRoundVal;
            if (tokKz.Ikz_min_3.Ikz > 0)
                SchemaWire_Kz3Min = tokKz.Ikz_min_3.IkzRoundVal;
            if (tokKz.Ikz_max_1.Ikz > 0)
                SchemaWire_Kz1Max = tokKz.Ikz_max_1.IkzRoundVal;
            if (tokKz.Ikz_max_2.Ikz > 0)
                SchemaWire_Kz2Max = tokKz.Ikz_max_2.IkzRoundVal;
            if (tokKz.Ikz_max_3.Ikz > 0)
                SchemaWire_Kz3Max = tokKz.Ikz_max_3.IkzRoundVal;
            if (tokKz.Ishock > 0)
                SchemaWire_Ikzshok = DoubleParser.ToString(Math.Round(tokKz.Ishock, 2), null);

            //пускатель
            if (_fider.IsStarter && _fider.Starter != null)
            {
                // Each optional device below needs both its flag and a non-null object. Otherwise
                // its fields stay empty from ClearValues.
                SchemaWire_Starter = _fider.Starter.Db.DbName;
                SchemaWire_Starter_Pole = _fider.Starter.PoleCount.GetStringValue();
                SchemaWire_Starter_Series = _fider.Starter.Db.DbSeries;
                SchemaWire_Starter_Nku = _fider.Starter.Db.NameConsistingOfNcu;
                SchemaWire_StarterIn = DoubleParser.ToString(_fider.Starter.Db.DbNominalCur, null);
                // The starter's current range comes from the starter instance's LowBound and
                // HightBound, not from its catalog entry.
                SchemaWire_StarterImin = DoubleParser.ToString(_fider.Starter.LowBound, null);
                SchemaWire_StarterImax = DoubleParser.ToString(_fider.Starter.HightBound, null);
            }
            //ножевой выключатель
            if (_fider.IsKnifeSwitch && _fider.KnifeSwitch != null)
            {
                // Knife switch: name, poles, series, NKU and catalog nominal current, with no
                // rounding.
                SchemaWire_Knife = _fider.KnifeSwitch.Db.DbName;
                SchemaWire_Knife_Pole = _fider.KnifeSwitch.PoleCount.GetStringValue();
                SchemaWire_Knife_Series = _fider.KnifeSwitch.Db.DbSeries;
                SchemaWire_Knife_Nku = _fider.KnifeSwitch.Db.NameConsistingOfNcu;
                SchemaWire_KnifeIn = DoubleParser.ToString(_fider.KnifeSwitch.Db.DbNominalCur, null);
            }
            //УЗДП
            if (_fider.IsUzdp && _fider.Uzdp != null)
            {
                // UZDP fields follow the same pattern as the knife switch.
                SchemaWire_Uzdp = _fider.Uzdp.Db.DbName;
                SchemaWire_Uzdp_Pole = _fider.Uzdp.PoleCount.GetStringValue();
                SchemaWire_Uzdp_Series = _fider.Uzdp.Db.DbSeries;
                SchemaWire_Uzdp_Nku = _fider.Uzdp.Db.NameConsistingOfNcu;
                SchemaWire_UzdpIn = DoubleParser.ToString(_fider.Uzdp.Db.DbNominalCur, null);
            }
            //УЗО
            if (_fider.IsUzo && _fider.Uzo != null)
            {
                SchemaWire_Uzo = _fider.Uzo.Db.DbName;
                SchemaWire_Uzo_Pole = _fider.Uzo.PoleCount.GetStringValue();
                SchemaWire_Uzo_Series = _fider.Uzo.Db.DbSeries;
                // Like the automat, the UZO takes its NKU text from NameNcu.
                SchemaWire_Uzo_Nku = _fider.Uzo.Db.NameNcu;
                SchemaWire_UzoIn = DoubleParser.ToString(_fider.Uzo.Db.DbNominalCur, null);
                // Same source as SchemaFider_Uzo, but rounded to two decimals and written only
                // when a UZO object is present.
                SchemaWire_UzoId = DoubleParser.ToString(Math.Round(_fider.InstUzoCurrent, 2), null);
            }
            // Частотник
            if (_fider.IsFrequenceTransformer && _fider.FrequenceTransformer != null)
            {
                // The frequency converter fills only name, series and catalog power. It has no
                // pole or NKU field, and the power is not rounded.
                SchemaWire_Trans = _fider.FrequenceTransformer.Db.DbName;
                SchemaWire_Trans_Series = _fider.FrequenceTransformer.Db.DbSeries;
                SchemaWireTransP = DoubleParser.ToString(_fider.FrequenceTransformer.Db.DbPower, null);
            }

            //данные о блоке и щитке, в котором он находится
            if (_fider.ParentObject is ElBlock block)
            {
                // Block data is filled only when the feeder's parent is an ElBlock. Otherwise both
                // block fields stay empty.
                SchemaWire_BlockType = block.Db.DbName;
                SchemaWire_BlockNumber = block.BlockNumberInShell.ToString();
            }

            if (_fider.MainAcadNodeOwner is IShell shell)
            {
                // The board type is set only for shells that are ElBaseBoard. Other IShell owners
                // still get a number and label.
                if (shell is ElBaseBoard board)
                    SchemaWire_BoardType = board.SlaveDbName;

                // BoardNumber and BoardLabel both take shell.Label, so after a fill they always
                // hold the same text.
                SchemaWire_BoardNumber = shell.Label;

                SchemaWire_BoardLabel = shell.Label;
            }

            // ABC maps to both three-phase forms, and A, B and C map to L1, L2 and L3. Any other
            // PhaseVal leaves both phase strings empty.
            switch (_fider.PhaseVal)
            {
                case ElPhaseEnum.ABC:
                    SchemaFider_Phase_ABC = "ABC";
                    SchemaFider_Phase_L = "L1,L2,L3";
                    break;

                case ElPhaseEnum.A:
                    SchemaFider_Phase_ABC = "A";
                    SchemaFider_Phase_L = "L1";
                    break;

                case ElPhaseEnum.B:
                    SchemaFider_Phase_ABC = "B";
                    SchemaFider_Phase_L = "L2";
                    break;

                case ElPhaseEnum.C:
                    SchemaFider_Phase_ABC = "C";
                    SchemaFider_Phase_L = "L3";
                    break;
            }
        }

        /// <summary>
        /// All properties below are read-only from outside and hold only what the last
        /// FillSchemaData wrote. Before the first fill they hold their initializers.
        /// </summary>
        public string SchemaFider_Phase_ABC { get; private set; } = string.Empty;
        public string SchemaFider_Phase_L { get; private set; } = string.Empty;
        public string SchemaFider_Type { get; private set; } = string.Empty;
        public string SchemaFider_Series { get; private set; } = string.Empty;
        public string SchemaFider_Nku { get; private set; } = string.Empty;
        public string SchemaFider_In { get; private set; } = string.Empty;
        public string SchemaFider_Iinst { get; private set; } = string.Empty;
        public string SchemaFider_Uzo { get; private set; } = string.Empty;
        public string SchemaFider_KTrip { get; private set; } = string.Empty;
        public string SchemaFider_ITrip { get; private set; } = string.Empty;
        public string SchemaFider_TTrip { get; private set; } = string.Empty;
        public string SchemaFider_TypTrip { get; private set; } = string.Empty;
        public string SchemaFider_Ilimit { get; private set; } = string.Empty;
        public string SchemaFider_Pcalc { get; private set; } = string.Empty;
        public string SchemaFider_Scalc { get; private set; } = string.Empty;
        public string SchemaFider_Qcalc { get; private set; } = string.Empty;
        public string SchemaFider_Pinst { get; private set; } = string.Empty;
        /// <summary>
        /// This is the only property whose initializer is not empty. It reads "1" only until the
        /// first fill, because ClearValues blanks it.
        /// </summary>
        public string SchemaFider_CosPhi { get; private set; } = "1";
        public string SchemaFider_Icalc { get; private set; } = string.Empty;
        public string SchemaFider_Ia { get; private set; } = string.Empty;
        public string SchemaFider_Ib { get; private set; } = string.Empty;
        public string SchemaFider_Ic { get; private set; } = string.Empty;
        public string SchemaFider_Id { get; private set; } = string.Empty;

        /// <summary>
        /// динамическая отстроенность защитного аппарата потребителя
        /// </summary>
        public string SchemaFider_Icm { get; private set; } = string.Empty;
        /// <summary>
        /// Written on every fill, unlike most fields, which are gated on a device or a positive
        /// value.
        /// </summary>
        public string SchemaWire_Istart { get; private set; } = string.Empty;
        /// <summary>
        /// The six short-circuit strings stay empty when their current is not positive.
        /// </summary>
        public string SchemaWire_Kz1Min { get; private set; } = string.Empty;
        public string SchemaWire_Kz2Min { get; private set; } = string.Empty;
        public string SchemaWire_Kz3Min { get; private set; } = string.Empty;
        public string SchemaWire_Kz1Max { get; private set; } = string.Empty;
        public string SchemaWire_Kz2Max { get; private set; } = string.Empty;
        public string SchemaWire_Kz3Max { get; private set; } = string.Empty;
        /// <summary>
        /// Filled by whichever protection device branch runs, automat or fuse. It stays empty if
        /// neither runs.
        /// </summary>
        public string SchemaWire_Fider_Pole { get; private set; } = string.Empty;
        public string SchemaWire_Ikzshok { get; private set; } = string.Empty;
        public string SchemaWire_Starter { get; private set; } = string.Empty;
        public string SchemaWire_Starter_Pole { get; private set; } = string.Empty;
        public string SchemaWire_Starter_Series { get; private set; } = string.Empty;
        public string SchemaWire_Starter_Nku { get; private set; } = string.Empty;
        public string SchemaWire_StarterIn { get; private set; } = string.Empty;
        public string SchemaWire_StarterImin { get; private set; } = string.Empty;
        public string SchemaWire_StarterImax { get; private set; } = string.Empty;
        public string SchemaWire_Knife { get; private set; } = string.Empty;
        public string SchemaWire_Knife_Pole { get; private set; } = string.Empty;
        public string SchemaWire_Knife_Series { get; private set; } = string.Empty;
        public string SchemaWire_Knife_Nku { get; private set; } = string.Empty;
        public string SchemaWire_KnifeIn { get; private set; } = string.Empty;
        public string SchemaWire_Uzdp { get; private set; } = string.Empty;
        public string SchemaWire_Uzdp_Pole { get; private set; } = string.Empty;
        public string SchemaWire_Uzdp_Series { get; private set; } = string.Empty;
        public string SchemaWire_Uzdp_Nku { get; private set; } = string.Empty;
        public string SchemaWire_UzdpIn { get; private set; } = string.Empty;
        public string SchemaWire_Uzo { get; private set; } = string.Empty;
        public string SchemaWire_Uzo_Pole { get; private set; } = string.Empty;
        public string SchemaWire_Uzo_Series { get; private set; } = string.Empty;
        public string SchemaWire_Uzo_Nku { get; private set; } = string.Empty;
        public string SchemaWire_UzoIn { get; private set; } = string.Empty;
        /// <summary>
        /// Rounded copy of the feeder's InstUzoCurrent, present only with a UZO object.
        /// </summary>
        public string SchemaWire_UzoId { get; private set; } = string.Empty;
        public string SchemaWire_Trans { get; private set; } = string.Empty;
        public string SchemaWire_Trans_Series { get; private set; } = string.Empty;
        public string SchemaWireTransP { get; private set; } = string.Empty;
        public string SchemaWire_BlockType { get; private set; } = string.Empty;
        public string SchemaWire_BlockNumber { get; private set; } = string.Empty;
        public string SchemaWire_BoardType { get; private set; } = string.Empty;
        public string SchemaWire_BoardLabel { get; private set; } = string.Empty;
        /// <summary>
        /// Always equal to SchemaWire_BoardLabel after a fill, since both come from the same Label.
        /// </summary>
        public string SchemaWire_BoardNumber { get; private set; } = string.Empty;
        public string Schema_DeltaU { get; private set; } = string.Empty;
        public string Schema_FullDeltaU { get; private set; } = string.Empty;

        /// <summary>
        /// The normative strings are filled only under the load gate, except
        /// SchemaFider_Istart_norm, which is written on every fill.
        /// </summary>
        public string SchemaFider_Pcalc_norm { get; private set; } = string.Empty;
        public string SchemaFider_Pinst_norm { get; private set; } = string.Empty;
        public string SchemaFider_Cosf_norm { get; private set; } = string.Empty;
        public string SchemaFider_Istart_norm { get; private set; } = string.Empty;
        public string SchemaFider_Ip_norm { get; private set; } = string.Empty;
        public string SchemaFider_Ia_norm { get; private set; } = string.Empty;
        public string SchemaFider_Ib_norm { get; private set; } = string.Empty;
        public string SchemaFider_Ic_norm { get; private set; } = string.Empty;
        /// <summary>
        /// The suppressor fields are filled together, and only when IsOvervoltageSuppressor is
        /// true.
        /// </summary>
        public string SchemaWire_FV_Model { get; private set; } = string.Empty;
        public string SchemaWire_FV_Series { get; private set; } = string.Empty;
        public string SchemaWire_FV_Model_NKU { get; private set; } = string.Empty;
        public string SchemaWire_FV_Un { get; private set; } = string.Empty;
        public string SchemaWire_FV_Uc { get; private set; } = string.Empty;
        public string SchemaWire_FV_In { get; private set; } = string.Empty;
        public string SchemaWire_FV_Imax { get; private set; } = string.Empty;
        public string SchemaWire_FV_Pole { get; private set; } = string.Empty;
    }
}
