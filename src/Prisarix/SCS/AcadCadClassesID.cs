namespace Prisarix.SCS
{
    /// <summary>
    /// Class ids of the CAD object banks the SCS reports read (IWoBankCollection.GetBankColl). Each
    /// is the code of the SCS device kind whose objects the bank holds.
    /// </summary>
    public enum AcadCadClassesID
    {
        /// <summary>
        /// Шкаф распределительный (ScsShellDistr)
        /// </summary>
        WO_CLASS_SHELL_DISTR = ScsDevices.Shell,

        /// <summary>
        /// Кросс (ScsPhoneCross)
        /// </summary>
        WO_CLASS_CROSS = ScsDevices.PhoneCross,

        /// <summary>
        /// Кросс АРМ (ScsPhoneCrossWp)
        /// </summary>
        WO_CLASS_CROSS_WP = ScsDevices.WpCross,
    }
}
