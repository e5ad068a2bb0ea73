namespace Prisarix.SCS
{
    /// <summary>
    /// Device codes by which the UGO list providers tell which device they describe; each is the
    /// code of the SCS device kind.
    /// </summary>
    public enum AcadDeviceCode
    {
        /// <summary>
        /// Рабочее место (ScsWorkPlace)
        /// </summary>
        WorkPlace = ScsDevices.WorkPlace,
    }
}
