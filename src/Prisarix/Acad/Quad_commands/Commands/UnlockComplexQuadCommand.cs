/*
 * Quad menu entry that runs the complex command with single-grip mode off, under the name
 * CW_UNLOCK_COMPLEX and a localized label.
 */
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Quad_commands.Commands
{
    [CommonPrisarixCommandsQuadGroup]
    internal sealed class UnlockComplexQuadCommand : BaseComplexQuadCommand
    {
        public override bool IsSingleGripMode => false;

        public override string Name => "CW_UNLOCK_COMPLEX";

        public override string Label => CadToolwareLocalizationDictionary.ОткрепитьОбъектыКомплекса.GetLocalizedString();
    }
}
