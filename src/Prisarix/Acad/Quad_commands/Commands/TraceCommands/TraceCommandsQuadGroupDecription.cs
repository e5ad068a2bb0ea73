/*
 * Describes the trace commands quad menu group for its marker attribute, giving a fixed id string
 * and a localized title.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Quad_commands.Commands.TraceCommands
{
    [QuadGroupDescription(typeof(TraceCommandsQuadGroupAttribute))]
    public sealed class TraceCommandsQuadGroupDecription : QuadGroupDescription
    {
        public override string Id => "7FD4AF72-72FD-4A1F-AD66-814317303239";

        public override string Text => PlatformLocalizationDictionary.ТРАССЫ_Команды.GetLocalizedString();
    }
}
