using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Point3d = Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.Quad.RotateCommands
{
    /// <summary>
    /// Quad menu command that rotates contours and pipes about the X axis. The angle is not fixed
    /// here but left to BaseRotateWithCustomAngle. The height manager is only passed on to that
    /// base.
    /// </summary>
    [RotateCommandsQuadGroup]
    public sealed class RotateXQuadCommand : BaseRotateWithCustomAngle
    {
        public RotateXQuadCommand(IAcadHightManager acadHightManager)
            : base(acadHightManager)
        {
        }
        
        public override List<WiseObjectType> SupportedTypes => new List<WiseObjectType>() { WiseObjectType.WoContour, WiseObjectType.WoPipe };
        /// <summary>
        /// Unit vector along X. MirrorXQuadCommand uses the same axis, and differs only by its
        /// fixed angle of π.
        /// </summary>
        public override Point3d.Point3d RotAxe => new Point3d.Point3d(1, 0, 0);
        public override string Name => "CW_ROTATE_X";
        public override string Label => CadToolwareLocalizationDictionary.Rotate_by_X.GetLocalizedString();
    }
}
