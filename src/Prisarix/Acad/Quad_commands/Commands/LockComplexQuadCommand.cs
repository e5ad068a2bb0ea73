/*
 * Quad menu entry that runs the complex command with single-grip mode on, under the name
 * CW_LOCK_COMPLEX and a localized label.
 */
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Quad_commands.Commands
{
    [CommonPrisarixCommandsQuadGroup]
    internal sealed class LockComplexQuadCommand : BaseComplexQuadCommand
    {
        public override bool IsSingleGripMode => true;

        public override string Name => "CW_LOCK_COMPLEX";

        public override string Label => CadToolwareLocalizationDictionary.ЗакрепитьОбъектыКомплекса.GetLocalizedString();
    }
}
