namespace Prisarix.RBimExchangerCommon.Serializer
{
    /// <summary>
    /// Why a load succeeded or failed.
    /// </summary>
    public enum DeserializeResultStatus
    {
        Ok,

        UserCancel,

        TryOpenNewerVersion,

        UndefinedError,

        InvalidFileFormat,

        WrongModelData,

        /// <summary>
        /// The file to read does not exist.
        /// </summary>
        FileNotFound,

        // The room import's names for the same results.
        FileDoesntContainNeededData = InvalidFileFormat,
        TryToOpenFileOfNewVersion = TryOpenNewerVersion,
        WrongDataReading = WrongModelData,
        UnknownError = UndefinedError

    }
}
