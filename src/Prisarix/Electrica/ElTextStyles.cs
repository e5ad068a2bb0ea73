/*
 * Holds string keys for text styles, in addition to those inherited from CwTextStyles. Each
 * property returns a fixed string, and TRACE_CUTS and TRACE_THREAD_COUNT return values that carry
 * an "EL_" prefix their property names lack.
 */
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    public class ElTextStyles : CwTextStyles
    {
        public static string RTM_REPORT_HEAD_STYLE { get; } = "RTM_REPORT_HEAD_STYLE";
        public static string RTM_REPORT_CONT_STYLE { get; } = "RTM_REPORT_CONT_STYLE";
        public static string SCHEMA_STYLE { get; } = "SCHEMA_STYLE";
        public static string TRACE_CUTS { get; } = "EL_TRACE_CUTS";
        public static string TRACE_THREAD_COUNT { get; } = "EL_TRACE_THREAD_COUNT";
        public static string CABEL_DICT_CONT_STYLE { get; } = "CABEL_DICT_CONT_STYLE";
        public static string CABEL_DICT_HEAD_STYLE { get; } = "CABEL_DICT_HEAD_STYLE";
    }
}
