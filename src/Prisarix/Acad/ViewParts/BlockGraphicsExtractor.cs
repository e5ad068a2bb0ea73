/*
 * Pulls drawing graphics out of a block and converts each result to an IShellEntity, either from a
 * block reference the user picks or from a drawing name. Both paths end in the draw manager's
 * GetEntitiesGraphics and return a fresh list of converted entities.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.Acad.ViewParts
{
    [Component]
    public sealed class BlockGraphicsExtractor : ICadGraphicExtractorFromBlock
    {
        private readonly ICwCadDrawManager _cwCadDrawManager;
        private readonly IScaledSelectionService _scaledSelectionService;
        private readonly IAcadArxService _arxService;

        public BlockGraphicsExtractor(ICwCadDrawManager cwCadDrawManager, IScaledSelectionService scaledSelectionService, IAcadArxService arxService)
        {
            Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
            Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
            Guard.ThrowIf.Argument.IsNull(arxService, nameof(arxService));
            _cwCadDrawManager = cwCadDrawManager;
            _scaledSelectionService = scaledSelectionService;
            _arxService = arxService;
        }

        public IReadOnlyList<IShellEntity> GetBlockGraphics()
        {
            var title = CadToolwareLocalizationDictionary.Укажите_блок_референс_для_извлечения_графики.GetLocalizedString();
            // The user is prompted with a localized title; a null global id from the selection
            // yields an empty list rather than an exception.
            var blockGlobalId = _scaledSelectionService.SelectBlock(title);
            if (blockGlobalId.IsNull)
            {
                return new List<IShellEntity>();
            }

            // The global id is mapped to a database ObjectId; a null result also yields an empty
            // list.
            var blockObjId = _arxService.getObjectIdByGlobalId(blockGlobalId);
            if (blockObjId.IsNull)
            {
                return new List<IShellEntity>();
            }

            _cwCadDrawManager.GetEntitiesGraphics(blockObjId, out var wrapRes);
            return wrapRes.Select(e => e.ToShellEntity()).ToList();
        }

        public IReadOnlyList<IShellEntity> GetBlockGraphics(string dwgName)
        {
            // No user selection happens here; a null or empty dwgName throws instead of returning
            // an empty list.
            Guard.ThrowIf.Argument.IsNullOrEmpty(dwgName, nameof(dwgName));
            _cwCadDrawManager.GetEntitiesGraphics(dwgName, out var wrapRes);
            return wrapRes.Select(e => e.ToShellEntity()).ToList();
        }        
    }
}
