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

        WrongModelData

    }
}
