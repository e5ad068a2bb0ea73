/*
 * Supplies the caption for the start-height property, evaluated on every read so that it follows
 * the trace's mode. In Slope mode the caption reads as start-point height; otherwise it reads as a
 * plain height, since a horizontal trace keeps both ends at one height.
 */
using Prisarix.Reflection;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.SlopeTraceKit
{
    public sealed class TraceFirstPointHeightText : ITextPropertyBuilder
    {
        private readonly ISlopeTrace _trace;

        public TraceFirstPointHeightText(ISlopeTrace trace)
        {
            _trace = trace;
        }

        public string Text
        {
            get
            {
                return _trace.SlopeOrHorizontal == SlopeOrHorizontal.Slope
                        ? CadToolwareLocalizationDictionary.ВысотаНачальнойТочки_Мм.GetLocalizedString()
                        : CadToolwareLocalizationDictionary.Высота_Мм.GetLocalizedString();
            }
        }
    }
}
