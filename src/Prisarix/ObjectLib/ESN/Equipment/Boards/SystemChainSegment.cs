/*
 * Models a bus-line chain segment whose only settable impedance is X1. R0, R1, X0 and ZNull are
 * fixed at zero. The segment refuses to merge with any other segment and builds a localized
 * description from its voltages and current.
 */
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards
{
    public sealed class SystemChainSegment : IChainSegment
    {
        public string Description
        {
            get
            {
                // Each localized text for UVn, UNn and CurVn is used as a format string with the
                // value from Round(2) in its first slot. The four pieces are joined as "label
                // value; value; value".
                return string.Format(
                        "{0} {1}; {2}; {3}",
                        LocalizationManagerExtension.GetLocalizedString(
                            ElsLocalizationDictionary.SegmentOfBusLine),
                        string.Format(
                            LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Uзамыкания),
                            UVn.Round(2)),
                        string.Format(
                            LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Uкз),
                            UNn.Round(2)),
                        string.Format(
                            LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Iкз),
                            CurVn.Round(2)));
            }
        }

        public double R0
        {
            get { return 0; }
        }

        public double R1
        {
            get { return 0; }
        }

        public double X0
        {
            get { return 0; }
        }

        /// <summary>
        /// This is the only impedance component that can be set; the other four getters ignore any
        /// state.
        /// </summary>
        public double X1 { get; set; }

        public double ZNull
        {
            get { return 0; }
        }

        public double UVn { get; set; }

        public double UNn { get; set; }

        public double CurVn { get; set; }

        #region Methods (public)

        /// <summary>
        /// Always false for any other segment, so a caller that checks first never reaches
        /// CollapseWith.
        /// </summary>
        public bool CanBeCollapsedWith(IChainSegment other)
        {
            return false;
        }

        /// <summary>
        /// Throws ArgumentException for every argument. A null next throws NullReferenceException
        /// instead, while the message is being built.
        /// </summary>
        public IChainSegment CollapseWith(IChainSegment next)
        {
            throw new System.ArgumentException(string.Format("{0} couldn't be collapsed with {1}",
                                                             GetType(), next.GetType()));
        }
        #endregion Methods (public)
    }
}
