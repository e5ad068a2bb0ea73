using System;
using System.Collections.Generic;
using Prisarix.Acad;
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
    /// Quad menu command for contours and pipes, given to the base rotate command as a fixed half
    /// turn (π radians) about the Y axis. This class only supplies the supported types, the axis,
    /// the command name and the localized label.
    /// </summary>
    [RotateCommandsQuadGroup]
    public sealed class MirrorYQuadCommand : BaseRotateQuadCommand
    {
        public override List<WiseObjectType> SupportedTypes => new List<WiseObjectType> { WiseObjectType.WoContour, WiseObjectType.WoPipe };
        /// <summary>
        /// Fixed at π, so this command never asks for an angle, unlike RotateYQuadCommand.
        /// </summary>
        public override double Angle => Math.PI;
        public override Point3d.Point3d RotAxe => new Point3d.Point3d(0, 1, 0);
        public override string Name => "CW_MIRROR_Y";
        public override string Label => CadToolwareLocalizationDictionary.Отразить_по_Y.GetLocalizedString();
    }
}
