/*
 * Adds report text-style keys to those inherited from CwTextStyles. Each key's value is the same
 * text as its property name.
 */
using Prisarix.SCS;

namespace Prisarix.OPS
{
    public class OpsTextStyles : CwTextStyles
    {

        public static string CALC_CONT_STYLE { get; } = "CALC_CONT_STYLE";
        public static string CALC_HEAD_STYLE { get; } = "CALC_HEAD_STYLE";
        public static string CABEL_DICT_CONT_STYLE { get; } = "CABEL_DICT_CONT_STYLE";
        public static string CABEL_DICT_HEAD_STYLE { get; } = "CABEL_DICT_HEAD_STYLE";
        public static string SHELL_SCHEMA_GEN { get; } = "SHELL_SCHEMA_GEN";
    }
}
