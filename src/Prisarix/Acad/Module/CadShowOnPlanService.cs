/*
 * Shows sets of objects on their plan, switching to the right plan when needed. It then selects,
 * zooms and highlights them as ShowObjectSettings asks, optionally waits for the user, and removes
 * the highlight. Every public entry point funnels into ShowObjects over a GlobalId list. That
 * method keeps the current document locked for the whole display and unlocks it in a finally
 * block. The sequential variants stop as soon as one display returns UserBreak.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Acad.Module
{
    [Component]
    public sealed class CadShowOnPlanService : ICadShowOnPlanService
    {
        public CadShowOnPlanService(IAcadWoLinker acadWoLinker, IAcadDBSetter acadDBSetter, IEngProjectService engProjectService,
                                    ICwCadSelectionManager cwCadSelectionManager, IAcadHighlightManager acadHighlightManager, IDocumentLocker documentLocker,
                                    IWoFactory woFactory, IWoBankCollection bank)
        {
            Guard.ThrowIf.Argument.IsNull(bank, nameof(bank));
            Guard.ThrowIf.Argument.IsNull(acadWoLinker, nameof(acadWoLinker));
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(cwCadSelectionManager, nameof(cwCadSelectionManager));
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
            Guard.ThrowIf.Argument.IsNull(documentLocker, nameof(documentLocker));
            Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
            
            _acadWoLinker         = acadWoLinker;
            _acadDBSetter         = acadDBSetter;
            _engProjectService    = engProjectService;
            _cwCadSelectionManager= cwCadSelectionManager;
            _acadHighlightManager = acadHighlightManager;
            _documentLocker       = documentLocker;
            _woFactory            = woFactory;
            _bank = bank;
        }

        /// <summary>
        /// Each id is shown on its own. ShowObjects also returns UserBreak when the document is not
        /// current, so the loop stops then too, not only on a user cancel.
        /// </summary>
        public void ShowOneAfterAnother(List<GlobalId> objectsIds, ShowObjectSettings settings)
        {
            foreach (GlobalId id in objectsIds)
            {
                var errcode = ShowObjects(new List<GlobalId> { id }, settings);
                if (errcode == ErrCode.UserBreak)
                    return;
            }
        }

        public void ShowOnePlanAfterAnother(IEnumerable<GlobalId> objectsIds, ShowObjectSettings settings)
        {
            // Groups keep the order in which each paper id first appears, so plans are shown in
            // that order with one ShowObjects call per plan.
            var plansGroups = objectsIds.GroupBy(o => o.paperId);
            foreach (IGrouping<int, GlobalId>? group in plansGroups)
            {
                var errcode = ShowObjects(new List<GlobalId>(group), settings);
                if (errcode == ErrCode.UserBreak)
                    return;
            }
        }

        public ErrCode ShowObjects(IReadOnlyList<GlobalId> objectsIds, ShowObjectSettings settings)
        {
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
            
            // UserBreak is the default, so a null or empty list and a non-current document both
            // report UserBreak.
            ErrCode errCode = ErrCode.UserBreak;
            if (objectsIds == null || !objectsIds.Any())
                return errCode;
            
            if (!_acadDBSetter.IsCurrentDoc())
                return errCode;
            
            _acadWoLinker.CheckEvents();
            _acadWoLinker.CommandEnded();
            
            int curPaperId = _acadDBSetter.GetCurrentPaperId();
            // The plan switches only when none of the ids is on the current paper, and then to the
            // paper of the first id. For example, with current paper 3 and ids on papers 5, 7 and
            // 5, paper 5 is shown. With ids on papers 5 and 3, no switch happens.
            if (objectsIds.All(id => id.paperId != curPaperId))
            {
                int paperId = objectsIds.First().paperId;
                _engProjectService.GetPaperName(paperId, out var paperName);
                var errShowPaper = CadWindowHelper.ShowPaper(_engProjectService, paperName);
                if (errShowPaper != ErrCode.OK)
                    return errShowPaper;
                
                curPaperId = paperId;
            }
            
            try
            {
                _documentLocker.LockCurrentDocument();
        
                // Only ids on the now-current paper are turned into drawing ObjectIds through
                // their handles. Ids elsewhere, and handles that resolve to a null ObjectId, are
                // dropped, so selection and zoom cover just the rest.
                ObjectId[] selectedArray = objectsIds.Where(id => id.paperId == curPaperId)
                                                     .Select(id => _woFactory.GetIdByHandle(id.handle))
                                                     .Where(objId => !objId.IsNull)
                                                     .ToArray();
                
                if (settings.Select)
                    _cwCadSelectionManager.SetObjectsSs(selectedArray);

                if (settings.Zoom)
                    _cwCadSelectionManager.ZoomObjects(selectedArray, settings.ZoomScale);
                
                // Highlighting uses every given id, not only the filtered ones. Shading happens
                // only inside this branch, so ShadeUnselectedObjects has no effect while Color is
                // None.
                if (settings.Color != CwColor.None)
                {
                    CwColor color = settings.Color;
                    _acadHighlightManager.HighlightObjects(objectsIds.ToArray(), color.R, color.G, color.B);

                    if (settings.ShadeUnselectedObjects)
                    {
                        HashSet<GlobalId> selectedSet = objectsIds.ToHashSet();
                        var errGetObjects = _bank.GetCurrentPaperObjects(out GlobalId[]? objects);
                        if (errGetObjects == ErrCode.OK && objects != null)
                        {
                            CwColor shadeCwColor = settings.ShadeColor;
                            // Every current-paper object outside the given set receives the shade
                            // colour. If the paper objects cannot be read, shading is skipped.
                            _acadHighlightManager.HighlightObjectsWithOlds(objects.Where(id => !selectedSet.Contains(id)).ToArray(),
                                                                           shadeCwColor.R, shadeCwColor.G, shadeCwColor.B);
                        }
                    }
                }
                
                // In silent platform mode, or when WaitUserInput is false, no prompt appears and
                // the result is OK. Otherwise the user's response decides errCode, and any non-OK
                // value is returned to the caller.
                errCode = CwPlatform.Silent || !settings.WaitUserInput 
                              ? ErrCode.OK 
                              : _acadHighlightManager.WaitUserResponce(LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.ДобавитьВВыбор));

                if (errCode == ErrCode.OK)
                {
                    // Повторно выделяем объекты, чтобы в случае нажатия кнопки "Добавить в выбор",
                    // выделенные ранее объекты не сбросились
                    _cwCadSelectionManager.SetObjectsSs(selectedArray);
                }
                
                // The highlight is removed on every path that reaches here, including a user
                // break; the document unlock then follows in finally.
                _acadHighlightManager.UnhighlightObjects();

                return errCode;
            }
            finally
            {
                _documentLocker.UnlockCurrentDocument();
            }
        }

        /// <summary>
        /// Unlike the list overload, a null or empty sequence returns NotFound rather than
        /// UserBreak.
        /// </summary>
        public ErrCode ShowObjects(IEnumerable<IAcadNode>? objects, ShowObjectSettings settings)
        {
            if (objects == null)
                return ErrCode.NotFound;

            var draftsmenIds = new List<GlobalId>();
            draftsmenIds.AddRange(objects.Select(obj => obj.AcId));
            
            if (draftsmenIds.Count == 0)
                return ErrCode.NotFound;
            
            return ShowObjects(draftsmenIds, settings);
        }
        
        public ErrCode ShowObject(GlobalId objectId, ShowObjectSettings settings)
        {
            return ShowObjects(new List<GlobalId>
                              {
                                  objectId
                              }, settings);
        }

        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IAcadHighlightManager _acadHighlightManager;
        private readonly ICwCadSelectionManager     _cwCadSelectionManager;
        private readonly IAcadWoLinker         _acadWoLinker;
        private readonly IDocumentLocker _documentLocker;
        private readonly IEngProjectService _engProjectService;
        private readonly IWoFactory _woFactory;
        
        private readonly IWoBankCollection _bank;
    }
    
    /// <summary>
    /// The defaults zoom at scale 1 and wait for the user, with no selection, highlight or shading.
    /// </summary>
    public sealed class ShowObjectSettings
    {
        public bool Select;
        public CwColor Color = CwColor.None;
        public bool Zoom = true;
        public double ZoomScale = 1;
        public bool WaitUserInput = true;
        public bool ShadeUnselectedObjects;
        public CwColor ShadeColor = CwColor.None;
    }
}
