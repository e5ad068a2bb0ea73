/*
 * Computes flat-panel loads for one load group, with behaviour chosen by the group's table id
 * through IsLuxuryFlat and IsTypicalFlat. These two properties switch both the demand coefficient
 * and the power each consumer contributes. AccumulatePower walks the consumers and replaces or
 * scales their power. It then has each consumer compute its current with the regional coefficient
 * given to the constructor, and adds active and reactive power to the inherited per-phase totals.
 * Two static range tables are shared by all instances and fetched together the first time T62 or
 * T63 is read.
 */
using System.ComponentModel;
using System.Linq;
using Prisarix.CAE.Model.TableService;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Область задачи расчета нагрузок квартирного щита
    /// </summary>
    public sealed class GxFlatScope : GxScope
    {
        /// <summary>
        /// Коэффициент районирования
        /// </summary>
        private readonly double _regionalCoefficient;

        /// <summary>
        /// The coefficient only scales the power passed to CalcConsumerInom; the phase totals and
        /// Pnom are accumulated without it.
        /// </summary>
        public GxFlatScope(double regionalCoefficient)
        {
            _regionalCoefficient = regionalCoefficient;
        }

        /// <summary>
        /// Количество приемников
        /// </summary>
        [Reflection.Property(Text = PlatformLocalizationDictionary.Количество, Category = PlatformLocalizationDictionary.Строение_и_свойства, ReadOnly = true)]
        public int Count => Children.OfType<ElConsumerData>().Sum(consumerData => consumerData.Count);

        /// <summary>
        /// Номинальная мощность
        /// </summary>
        [Reflection.Property(Text = WireCommonLocalizationDictionary.Номинальная_мощность, Category = PlatformLocalizationDictionary.Строение_и_свойства, ReadOnly = true)]
        public double Pnom { get; set; }

        /// <summary>
        /// Идентификатор (Gx) группы электроприемников из ЕСН-2
        /// </summary>
        public int GxId { get; set; }

        public override IEnumerable<System.Enum> Images
        {
            get { return new List<System.Enum> { Calc.Images.Room}; }
        }

        /// <summary>
        /// Both arguments are ignored, and the count used is Count, the sum of the Count of every
        /// consumer child. Luxury is tested before typical, and any other group gets 1.
        /// </summary>
        protected override double GetKc(
            int consumersCount, 
            double pinst)
        {
            if (IsLuxuryFlat)
            {
                return T63.GetValue(Count);
            }

            if (IsTypicalFlat)
            {
                if (GxlGroup.KcTable is not IRangeIntTable table)
                {
                    return 1;
                }

                // Kc is the table value at the current count divided by the value for one
                // consumer: for example, 20 at one consumer and 12 at ten gives 12 / 20 = 0.6 when
                // Count is 10.
                var value100 = table.GetValue(1);
                var getValue = table.GetValue(Count);
                if (value100 > 0)
                {
                    return getValue / value100;
                }
            }

            return 1;
        }

        /// <summary>
        /// Returns the size of the whole list, including items that are not ElConsumerData and are
        /// skipped by the loop.
        /// </summary>
        public override int AccumulatePower(
            IList<IItem> consumers, 
            bool isUseKpd, 
            bool fullMode)
        {
            double coefValue100 = 0;
            if (IsTypicalFlat)
            {
                // Without an integer range table, a typical flat adds nothing to any total but
                // still reports the full count.
                if (GxlGroup.KcTable is not IRangeIntTable table)
                {
                    return consumers.Count;
                }

                // The one-consumer table value becomes the power of every consumer in a typical
                // flat.
                coefValue100 = table.GetValue(1);
            }
            
            foreach (ElConsumerData consumerEntity in consumers.OfType<ElConsumerData>())
            {
                double kpd = 1;
                if (isUseKpd)
                {
                    kpd = consumerEntity.Kpd;
                }

                double power = consumerEntity.Pnom;
                if (IsLuxuryFlat)
                {
                    // Luxury flats scale each consumer by the T62 value looked up at its own Pnom;
                    // Pnom itself stays unchanged, so the installed totals stay nominal.
                    double coef = T62.GetValue(consumerEntity.Pnom);
                    power *= coef;
                }
                else if (IsTypicalFlat)
                {
                    power = coefValue100;
                    // Overwrites the consumer's Pnom, so the installed totals below and every
                    // later reader of this consumer see the table value instead of the original
                    // rating.
                    consumerEntity.Pnom = power;
                }
                consumerEntity.CalcConsumerInom(power * _regionalCoefficient);

                switch (consumerEntity.Phase)
                {
                    case ElPhaseEnum.ABC:
                        Pabc_inst += consumerEntity.Pnom;
                        Pabc += power / kpd;
                        Qabc += power * consumerEntity.TgPhi / kpd;
                        QabcComp += consumerEntity.Qnom;
                        break;

                    case ElPhaseEnum.A:
                        Pa_inst += consumerEntity.Pnom;
                        Pa += power / kpd;
                        Qa += power * consumerEntity.TgPhi / kpd;
                        break;

                    case ElPhaseEnum.B:
                        Pb_inst += consumerEntity.Pnom;
                        Pb += power / kpd;
                        Qb += power * consumerEntity.TgPhi / kpd;
                        break;

                    case ElPhaseEnum.C:
                        Pc_inst += consumerEntity.Pnom;
                        Pc += power / kpd;
                        Qc += power * consumerEntity.TgPhi / kpd;
                        break;
                }
            }
            return consumers.Count;
        }

        public bool IsLuxuryFlat => GxlGroup.TableId == SpTableEnum.T734;

        public bool IsTypicalFlat =>
            GxlGroup.TableId == SpTableEnum.T739 ||
            GxlGroup.TableId == SpTableEnum.T741 ||
            GxlGroup.TableId == SpTableEnum.T748_ ||
            GxlGroup.TableId == SpTableEnum.T749_;

        public ICaeColumnInfoTable Table { get; }

        private static IRangeDoubleTable? _SP31110_T62;
        private static IRangeIntTable? _SP31110_T63;

        /// <summary>
        /// Both fields are replaced on each call, and a table not of the expected range type leaves
        /// its field null. The getters repeat the load on every read while their field is null.
        /// </summary>
        public static void LoadFlatTables()
        {
            var tableService = CwPlatform.ResolveNotNull<ITableService>();
            _SP31110_T62 = tableService.GetTable(SpTableEnum.T733) as IRangeDoubleTable;
            _SP31110_T63 = tableService.GetTable(SpTableEnum.T734) as IRangeIntTable;
        }

        public static IRangeDoubleTable T62 {
            get
            {
                if (_SP31110_T62 == null)
                {
                    LoadFlatTables();
                }
                return _SP31110_T62!;
            }
        }

        public static IRangeIntTable T63 {
            get
            {
                if (_SP31110_T63 == null)
                {
                    LoadFlatTables();
                }
                return _SP31110_T63!;
            }
        }
    }
}
