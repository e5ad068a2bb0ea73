/*
 * Quad menu command that cuts selected stand pipes from below. Support decides whether the menu
 * entry applies, and Invoke then calls CutDownStandPipe on each selected cuttable stand pipe in
 * turn.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Pipes.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    internal sealed class CutDownStandPipeQuadCommand : IQuadMenuCommand
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // An empty selection, or any object that is not an ICuttableStandPipe, disables the
            // command, so Invoke's OfType filter normally drops nothing.
            return objects.Count > 0 && objects.All(o => o is ICuttableStandPipe);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            objects.OfType<ICuttableStandPipe>()
                .ForEach(sp => sp.CutDownStandPipe());
        }

        /// <summary>
        /// Fixed command identifier; the user-facing text comes from Label, which is localized.
        /// </summary>
        public string Name => "CW_CUT_DOWN_STANDPIPE";

        public string Label => PipingCommonLocalizationDictionary.ПодрезатьСнизу.GetLocalizedString();

        public bool SupportMultipleObjects => true;
    }
}
