/*
 * Describes the rotate quad menu group for its marker attribute, giving a fixed id string and
 * localized display text.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Quad_commands.Commands
{
    [QuadGroupDescription(typeof(RotateCommandsQuadGroupAttribute))]
    public sealed class RotateCommandsQuadGroupDescription : QuadGroupDescription
    {
        public override string Id => "FBDF418E-42F7-4008-A40D-2BCBB51D23FF";

        public override string Text => PlatformLocalizationDictionary.Повернуть.GetLocalizedString();
    }
}
