using Prisarix.CAE.Module;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Shows an unset distance from the pipe to the wall (the pipe runs on the trace axis) as
    /// "По оси трассы".
    /// </summary>
    public sealed class DistanceToWallConverter : NullToStringBaseConverter
    {
        public override string StringValue => PipingCommonLocalizationDictionary.ПоОсиТрассы.GetLocalizedString();
    }
}
