/*
 * Converts far links between vertical structure objects into shared names. Objects chained by far
 * links are treated as parts of one stand, their links are removed on both sides, and every part
 * of a chain of two or more gets the same PostName. The node list works as a worklist that shrinks
 * by each collected chain, while a name set and a counter passed by reference keep generated names
 * from clashing. Afterwards the modified model objects are saved, and the project is marked dirty
 * and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Localization;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;

namespace Prisarix.Acad.VerticalStructures
{
    internal sealed class FarLinksConverter: IFarLinksConverter
    {
        [Obsolete]
        void IFarLinksConverter.ConvertProject(IProject project, IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));

            // A failure during conversion is logged with a localized message and not rethrown; the
            // project is still marked dirty and saved afterwards.
            try
            {
                ConvertFarLinksToNames(net);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, CadToolwareLocalizationDictionary.ОшибкаПриКонвертированииДальнихСвязейПроекта.GetLocalizedString());
            }

            project.IsDirty = true;
            project.Save();
        }

        [Obsolete]
        private void ConvertFarLinksToNames(IAcadNet net)
        {
            var verticalStructures = net.GetNodes<IVerticalStructureObject>().ToList();
            ConvertFarLinksToNames(verticalStructures);

            // Called once, after every chain has been processed.
            net.ModelObjects.SaveMeModifiedObjects();
        }

        [Obsolete]
        private void ConvertFarLinksToNames(IList<IVerticalStructureObject> verticalStructures)
        {
            int verticalStructureIndex = 0;
            var verticalStructuresNamesCash = new HashSet<string>();
            // Each pass removes at least the first object, because it is always in standParts, so
            // the list shrinks until it is empty. Each chain is walked downward first, then upward
            // from the same start.
            while (verticalStructures.Any())
            {
                var beginStructure = verticalStructures[0];
                var standParts = new List<IVerticalStructureObject> {beginStructure};
                CollectStandPartsAndRemoveLinks(beginStructure, standParts, false);
                CollectStandPartsAndRemoveLinks(beginStructure, standParts, true);
                
                RemoveStandPartsFromCash(standParts, verticalStructures);
                
                if (standParts.Count > 1)
                {
                    RenameStandParts(ref verticalStructureIndex, standParts, verticalStructures, verticalStructuresNamesCash);
                }
                
                // Added after renaming, so it records the name the start object now has; a single
                // object keeps its own name, which is reserved here as well.
                verticalStructuresNamesCash.Add(beginStructure.PostName);
            }
        }

        private void RemoveStandPartsFromCash(IEnumerable<IVerticalStructureObject> standParts, ICollection<IVerticalStructureObject> verticalStructures)
        {
            foreach (var standPart in standParts)
            {
                verticalStructures.Remove(standPart);
            }
        }

        private void RenameStandParts(ref int verticalStructureIndex, IReadOnlyList<IVerticalStructureObject> standParts, ICollection<IVerticalStructureObject> verticalStructures, ICollection<string> verticalStructuresNamesCash)
        {
            var verticalStructureName = string.IsNullOrEmpty(standParts[0].PostName) ? GenerateNewStandName(ref verticalStructureIndex) : standParts[0].PostName;

            // A candidate is rejected while an unprocessed object still uses it or an earlier
            // stand has taken it. For example, if the first part has no name and the counter is 0,
            // the default stand name followed by 0 is tried; if that is taken, the one with 1
            // follows.
            while (verticalStructures.Any(stand => stand.PostName == verticalStructureName) || verticalStructuresNamesCash.Contains(verticalStructureName))
            {
                verticalStructureName = GenerateNewStandName(ref verticalStructureIndex);
            }

            foreach (var standPart in standParts)
            {
                standPart.PostName = verticalStructureName;
                standPart.SaveMe();
            }
        }

        [Obsolete]
        private void CollectStandPartsAndRemoveLinks(IVerticalStructureObject verticalStuctureObject, ICollection<IVerticalStructureObject> standParts, bool isUp)
        {            
            // Recursion stops when either end is not an IFarLinkObject. Otherwise the link is
            // removed from both objects before recursing, so a chain A–B–C walked from A adds B
            // and then C, all in one direction.
            var farLink = verticalStuctureObject as IFarLinkObject;
            if (farLink == null)
            {
                return;
            }

            var linkedVerticalStuctureObject = verticalStuctureObject.GetFarLink(isUp) as IVerticalStructureObject;
            var linkedFarLinksObject = linkedVerticalStuctureObject as IFarLinkObject;
            if (linkedFarLinksObject == null)
            {
                return;
            }

            farLink.RemoveLinkToObject(linkedVerticalStuctureObject);
            linkedFarLinksObject.RemoveLinkToObject(verticalStuctureObject);

            standParts.Add(linkedVerticalStuctureObject);
            CollectStandPartsAndRemoveLinks(linkedVerticalStuctureObject, standParts, isUp);
        }

        private static readonly string StandDefaultName = CadToolwareLocalizationDictionary.Стояк.GetLocalizedString();

        /// <summary>
        /// Returns the name for the current index and then increments it, so the next call gets the
        /// next number.
        /// </summary>
        private string GenerateNewStandName(ref int verticalStructureIndex)
        {
            var newName = $"{StandDefaultName} {verticalStructureIndex}";
            ++verticalStructureIndex;

            return newName;
        }
    }
}
