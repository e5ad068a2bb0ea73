using Prisarix.CAE.Module;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Shows an unset shift of the pipes from the axis line (no shift) as "Без сдвига от оси".
    /// </summary>
    public sealed class OffsetFromAxisConverter : NullToStringBaseConverter
    {
        public override string StringValue => PipingCommonLocalizationDictionary.БезСдвигаОтОси.GetLocalizedString();
    }
}
