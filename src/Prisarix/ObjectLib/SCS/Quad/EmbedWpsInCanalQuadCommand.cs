/*
 * Quad-menu command that embeds the selected workplaces into cable channels. It keeps only the
 * injected embed service, set once in the constructor. Support and Invoke each build a new helper
 * on every call: a shared checker decides whether the command applies, and an action typed to
 * ScsWorkPlace does the embedding through the stored service.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.EmbedObjects;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Quad
{
    /// <summary>
    /// Embeds the selected workplaces into cable channels.
    /// </summary>
    [CommonPrisarixCommandsQuadGroup]
    sealed class EmbedWpsInCanalQuadCommand : IQuadMenuCommand, INameable
    {
        private readonly IEmbedObjectInCanalService _embedObjectInCanalService;

        public EmbedWpsInCanalQuadCommand(IEmbedObjectInCanalService embedObjectInCanalService)
        {
            Guard.ThrowIf.Argument.IsNull(embedObjectInCanalService, nameof(embedObjectInCanalService));
            _embedObjectInCanalService = embedObjectInCanalService;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // Checks the selection with the shared checker used by the embed-in-channel commands.
            return new EmbedObjectsInCanalCommandSupportChecker().Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The type argument limits embedding to ScsWorkPlace objects in the selection.
            new EmbedObjectsInCanalCommandAction<ScsWorkPlace>(_embedObjectInCanalService).Invoke(objects);
        }

        /// <summary>
        /// Name is a fixed command identifier, while Label is built again from the localization
        /// dictionary on every read rather than cached.
        /// </summary>
        public string Name => "CW_EMBED_WORKPLACES_IN_CANAL";
        public string Label => WireCommonLocalizationDictionary.ВставитьРабместв.GetLocalizedString();

        /// <summary>
        /// Both Support and Invoke pass on the whole selection, so several objects can be handled
        /// at once.
        /// </summary>
        public bool SupportMultipleObjects => true;
    }
}
