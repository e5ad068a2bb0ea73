using Prisarix.Common.Extensions;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.Kit.Doc_Core.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System.Windows.Forms;
using System.Xml.Schema;
using Prisarix.Kit.Localization;

namespace Prisarix.Kit.Doc_Core.NoreCore
{
    /// <summary>
    /// Each mode is paired with its localized display label.
    /// </summary>
    [EnumAttribute(
          LeftModeType.LEFT_MODE, PlatformLocalizationDictionary.ПоЛевомуКраю
         , LeftModeType.RIGHT_MODE, PlatformLocalizationDictionary.ПоПравомуКраю)]
    public enum LeftModeType
    {
        /// <summary>
        /// No side: the orientation is not given (not offered in the lists).
        /// </summary>
        NoDefine = 0,

        /// <summary>
        /// Numbering starts at one, so a default zero value matches neither mode.
        /// </summary>
        LEFT_MODE = 1,
        RIGHT_MODE,

        // The callers' names for the same modes: a note placed on the left or the right, and a slope read as a
        // direction (down on the left, up on the right, the default side).
        LeftMode = LEFT_MODE,
        Left = LEFT_MODE,
        RightMode = RIGHT_MODE,
        Down = LEFT_MODE,
        Up = RIGHT_MODE
    }
}
