namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Флаги кнопок
    /// </summary>
    [System.Flags]
    public enum ButtonsFlags
    {
        /// <summary>
        /// Each value is a single bit, so buttons combine, e.g. Yes | No = 0x03.
        /// </summary>
        None = 0x00,
        Yes = 0x01,
        No = 0x02,
        OK = 0x04,
        Cancel = 0x08,
        Abort = 0x10,
        Ignore = 0x20,
        Retry = 0x40,
        Help = 0x80,

        // The designers' names for the same buttons.
        Buttons_OK = OK,
        Buttons_Cancel = Cancel
    }
}
