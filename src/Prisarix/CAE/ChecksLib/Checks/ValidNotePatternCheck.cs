/*
 * Checks that every attribute note in the net has a valid pattern item. If no pattern is open,
 * Check records one general error and stops. For each note, ProcessNote walks the graph nodes
 * linked to it and tries their elements, then their connectors. The note is checked against the
 * first object that opens, and notes with no linked object count as successes. Results go to
 * ErrorList, CountErrorObject and CountSuccObject.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils;

namespace Prisarix.CAE.ChecksLib.Checks
{
    /// <summary>
    /// Проверка наличия шаблона для выноски.
    /// </summary>
    public sealed class ValidNotePatternCheck : CaeBaseCheck
    {
        /// <summary>
        /// Both services are resolved from CwPlatform in the constructor, which itself receives
        /// only the net for the base class.
        /// </summary>
        private readonly INoteService _noteService;
        private readonly IWoAttributeManager _woAttributeManager;
        
        public ValidNotePatternCheck(IAcadNet net) : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НаличиеШаблонаДляВыноски);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ПроверкаНаличияШаблонаДляВыноски);
            _noteService = CwPlatform.ResolveNotNull<INoteService>();
            _woAttributeManager = CwPlatform.ResolveNotNull<IWoAttributeManager>();
        }

        protected override void Check()
        {
            // Notes are loaded before the GetNodes enumeration below, which reads from the same
            // net.
            AcadNet.LoadNotes(); //прочитать выноски
            NotePattern? pattern = _noteService.GetPattern(); //прочитать шаблон
            // Without a pattern no note can be checked, so one general error is recorded and
            // counted, and the loop is skipped.
            if (pattern == null)
            {
                //если шаблон не открыт, записывать ошибку
                var errorObj = new CaeCheckErrorObj(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НеВыбранФайлШаблона));
                ErrorList.Add(errorObj);
                CountErrorObject++;
                return;
            }
            foreach (var note in AcadNet.GetNodes<IAcadAttributeNote>())
            {
                ProcessNote(note, pattern);
            }
        }
        
        /// <summary>
        /// Обрабатывает выноски
        /// </summary>
        /// <param name="note">Выноска, для которой проверяется наличие шаблона</param>
        /// <param name="pattern">Указанный шаблон</param>
        private void ProcessNote(IAcadAttributeNote note, INotePattern pattern)
        {
            AcadNet.WoHlGraphIterator.GetNodes(out var nodeIds, note.AcId);
            Guard.ThrowIf.Variable.IsNull(nodeIds, "nodeIds");
            //если отрываемая выноска, прервать обработку
            if (IsNoteNeverLinkToObject(note.AcId))
            {
                // A note with no linked object counts as a success, and no pattern lookup is made
                // for it.
                CountSuccObject++;
                return;
            }
            //обходим узлы, входящие в одну компоненту связности
            foreach (GlobalId nodeId in nodeIds)
            {
                //поиск элементов и коннекторов узла
                AcadNet.WoHlGraphIterator.GetNodeObjects(out var connIds, out var elemIds, nodeId);
                Guard.ThrowIf.Variable.IsNull(elemIds, "elemIds");
                Guard.ThrowIf.Variable.IsNull(connIds, "connIds");
                //обходим элементы узла
                foreach (GlobalId elemId in elemIds)
                {
                    // CheckNode returns true as soon as any id opens, and that ends the note. Only
                    // the first openable element, or failing that connector, is checked, and its
                    // result alone is counted.
                    if (CheckNode(note, pattern, elemId)) return;
                }

                foreach (GlobalId elemId in connIds)
                {
                    if (CheckNode(note, pattern, elemId)) return;
                }
            }
            // This line is reached only when no element or connector of any node could be opened,
            // and the note then counts as a success.
            CountSuccObject++;
        }

        /// <summary>
        /// Returns false only when the id does not open. An opened element is always checked, and
        /// the true result ends the search in ProcessNote.
        /// </summary>
        private bool CheckNode(IAcadAttributeNote note, INotePattern pattern, GlobalId elemId)
        {
            //открыть элемент узла
            IAcadObject? element = AcadNet.OpenObject(elemId);
            if (element != null)
            {
                CheckNoteElement(element, note, pattern);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Проверяет выноску конкретного типа (связывает шаблон с выноской)
        /// </summary>
        /// <param name="element">Указанный элемент</param>
        /// <param name="note">Проверяемая выноска</param>
        /// <param name="pattern">Конкретный шаблон</param>
        private void CheckNoteElement(IAcadObject element, IAcadAttributeNote note, INotePattern pattern)
        {
            // A null ConfigPath is passed as an empty string.
            ICaeNotePatternItem? patternItem = _noteService.GetPatternItem(element, pattern, note.AcId, _noteService.ConfigPath ?? string.Empty);
            // Each call adds at most one error: a missing item is checked first, then an item
            // whose IsPatternValid is false. Either error names the note and attaches it.
            if (patternItem == null)
            {
                var errorObj = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ОтсутствуетШаблонДляВыноски__0_), note));
                errorObj.AddErrorObj(note);
                ErrorList.Add(errorObj);
                CountErrorObject++;
                return;
            }

            if (!patternItem.IsPatternValid)
            {
                var errorObj = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ШаблонДляВыноски__0__ОпределенНекорректно), note));
                errorObj.AddErrorObj(note);
                ErrorList.Add(errorObj);
                CountErrorObject++;
                return;
            }

            CountSuccObject++;
        }
        
        /// <summary>
        /// Проверяет, что выноска является отрываемой (ни с чем не связанная)
        /// </summary>
        /// <param name="id">Id выноски</param>
        private bool IsNoteNeverLinkToObject(GlobalId id)
        {
            // Only the linked-object string is used, and null or empty means the note is linked to
            // nothing.
            _woAttributeManager.GetNoteDataType(id, out string linkedObj, out _);
            return string.IsNullOrEmpty(linkedObj);
        }
    }
}
