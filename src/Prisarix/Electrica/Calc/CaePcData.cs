/*
 * Represents the root power-calculation result for one supply object, and subclasses supply the
 * link to master data. The calculation mode and season are fixed in the constructor. A
 * distribution node joins the child tree only when InitDistribution runs. SetMaxConsumer keeps the
 * heaviest consumer seen so far. When CalcOnMaxConsumer is set, the four result properties report
 * the externally filled max-consumer values instead of the base PcResult totals.
 */
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica.Calc
{
    public abstract class CaePcData : PcResult, IPowerCalcData
    {
        #region Поля для результатов в баке

        /// <summary>
        /// Starts as a detached PcDistribution, so Distribution is never null even before
        /// InitDistribution adds a node to Children.
        /// </summary>
        private PcDistribution _distribution = new PcDistribution();

        public double Istart { get; set; } = -1;

        #endregion

        #region Конструкторы

        protected CaePcData(IElSupplyObject calcObject, PowerCalculationMode calculationMode,
            PowerCalculationSeason calculationSeason)
        {
            Text = WireCommonLocalizationDictionary.PC_ProjectData.GetLocalizedString();

            CalcObject = calcObject;

            PowerCalculationMode = calculationMode;
            PowerCalculationSeason = calculationSeason;

            // Called here and again in InitDistribution after a child is added, so each change to
            // the child set is followed by this call.
            SetRootResult(this);
        }

        #endregion

        #region Методы

        /// <summary>
        /// Each call creates a new distribution and appends it to Children. A second call leaves
        /// the earlier node in Children while Distribution points only at the newest one.
        /// </summary>
        public virtual void InitDistribution()
        {
            _distribution = new PcDistribution();
            Children.Add(_distribution);
            
            SetRootResult(this);
        }

        /// <summary>
        /// Swaps the field only and leaves Children untouched, so an already attached distribution
        /// stays in the tree while Distribution returns the new empty one.
        /// </summary>
        protected void ResetDistribution()
        {
            _distribution = new PcDistribution();
        }

        public abstract void SetMasterData(PcResult masterData);

        public abstract PcResult GetMasterResultItem(PcResult thisResultItem);

        #endregion
        
        #region IPowerCalcData Members
        
        public PcDistribution Distribution => _distribution;

        public IElSupplyObject CalcObject { get; }

        public bool IsDistributionNet { get;set; }

        public void SetMaxConsumer(IConsumerData consumerData)
        {
            // A null consumer is ignored, and the first non-null consumer is always taken without
            // comparison.
            if (consumerData == null)
            {
                return;
            }
            
            if (MaxConsumer == null)
            {
                MaxConsumer = consumerData;
                return;
            }
            
            // A three-phase consumer counts as three times its nominal power, so a 5 kW
            // three-phase load (15) beats a 12 kW single-phase one. On a tie the current consumer
            // stays.
            double mP = MaxConsumer.Pnom;
            if (MaxConsumer.Phase == ElPhaseEnum.ABC) mP *= 3;
            
            double rP = consumerData.Pnom;
            if (consumerData.Phase == ElPhaseEnum.ABC) rP *= 3;
            
            if (rP > mP)
            {
                MaxConsumer = consumerData;
            }
        }

        public IConsumerData? MaxConsumer { get; private set; }

        /// <summary>
        /// Switches the four result properties below between the base totals and the *MaxConsumer
        /// values. Those values are plain settable properties, so the caller must fill them before
        /// enabling this.
        /// </summary>
        public bool CalcOnMaxConsumer { get; set; }

        public double PcalcMaxConsumer { get; set; }

        public double QcalcMaxConsumer { get; set; }

        public double IcalcMaxConsumer { get; set; }

        public double CosPhiMaxConsumer { get; set; }

        /// <summary>
        /// For example, with CalcOnMaxConsumer true and PcalcMaxConsumer 4.5, this returns 4.5
        /// whatever the base total is.
        /// </summary>
        public override double PcalcResult
        {
            get
            {
                if (!CalcOnMaxConsumer)
                {
                    return base.PcalcResult;
                }

                return PcalcMaxConsumer;
            }
        }

        public override double QcalcResult
        {
            get
            {
                if (!CalcOnMaxConsumer)
                {
                    return base.QcalcResult;
                }

                return QcalcMaxConsumer;
            }
        }

        public override double IcalcResult
        {
            get
            {
                if (!CalcOnMaxConsumer)
                {
                    return base.IcalcResult;
                }
                
                return IcalcMaxConsumer;
            }
        }

        public override double CosPhiResult
        {
            get
            {
                if (!CalcOnMaxConsumer)
                {
                    return base.CosPhiResult;
                }

                return CosPhiMaxConsumer;
            }
        }

        /// <summary>
        /// The mode and season are get-only overrides, assigned once in the constructor.
        /// </summary>
        public override PowerCalculationMode PowerCalculationMode { get; }

        public override PowerCalculationSeason PowerCalculationSeason { get; }
        
        #endregion
    }
}
