/*
 * Declares the SCS text element type, which adds nothing to AcadTextElement but its registration
 * and the IScsTextElement interface, and a set of text style names.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;

namespace Prisarix.SCS
{
    [Serializable]
    [UgoType(2026, Text = WireCommonLocalizationDictionary.TextElement, Version =3, IsVisibleInUgoEditor = false)]
    public sealed class ScsTextElement : AcadTextElement, IScsTextElement
    {
        public new const int Version = 3;


        public ScsTextElement(IAcadNet net) : base(net)
        {
        }
    }
    /// <summary>
    /// Each property returns its own name as the style name, so TEXT_STYLE yields the string
    /// TEXT_STYLE. The first is recomputed on each read and the rest are set once, but both forms
    /// return the same constant text.
    /// </summary>
    public class CwTextStyles
        {
            public static string TEXT_ELEMENT_STYLE => "TEXT_ELEMENT_STYLE";

            public static string EQUIP_CONT_STYLE { get; } = "EQUIP_CONT_STYLE";

            public static string EQUIP_HEAD_STYLE { get; } = "EQUIP_HEAD_STYLE";

            public static string DOCSLIST_CONT_STYLE { get; } = "DOCSLIST_CONT_STYLE";

            public static string DOCSLIST_HEAD_STYLE { get; } = "DOCSLIST_HEAD_STYLE";

            public static string DRAWINGSLIST_CONT_STYLE { get; } = "DRAWINGSLIST_CONT_STYLE";

            public static string DRAWINGSLIST_HEAD_STYLE { get; } = "DRAWINGSLIST_HEAD_STYLE";

            public static string ROOM_EXPLICATION_CONT_STYLE { get; } = "ROOM_EXPLICATION_CONT_STYLE";

            public static string ROOM_EXPLICATION_HEAD_STYLE { get; } = "ROOM_EXPLICATION_HEAD_STYLE";

            public static string TEXT_STYLE { get; } = "TEXT_STYLE";

            public static string TABLE_TEXT_STYLE { get; } = "TABLE_TEXT_STYLE";

            public static string SHELL_SCHEMA_GEN { get; } = "SHELL_SCHEMA_GEN";
            
        }
}
