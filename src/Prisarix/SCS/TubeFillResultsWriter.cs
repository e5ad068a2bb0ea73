/*
 * Keeps a list of canal space records in step with grooming spaces and writes calculated tube fill
 * into them. AlignRecords reorders the records to follow the new set of spaces, reusing a record
 * when its space object is the same reference. Write pairs records and spaces by index, so it
 * depends on the list having been aligned first. Both methods return whether anything changed.
 */
using System.Collections.Generic;
namespace Prisarix.SCS
{
    /// <summary>
    /// Записывает рассчитанное заполнение труб в строки СК.
    /// </summary>
    public static class TubeFillResultsWriter
    {
        /// <summary>
        /// Выравнивает список строк СК под актуальный набор пространств.
        /// Строки сохраняются по ссылке на пространство; для остальных создаются новые строки.
        /// </summary>
        public static bool AlignRecords(
            System.Collections.Generic.IReadOnlyList<GroomingSpaceItem> spacesBefore,
            System.Collections.Generic.IReadOnlyList<GroomingSpaceItem> spacesAfter,
            System.Collections.Generic.List<ScsCanalSpace> canalSpaces)
        {
            Guard.ThrowIf.Argument.IsNull(spacesBefore, nameof(spacesBefore));
            Guard.ThrowIf.Argument.IsNull(spacesAfter, nameof(spacesAfter));
            Guard.ThrowIf.Argument.IsNull(canalSpaces, nameof(canalSpaces));

            // The result follows the order and length of spacesAfter, so records whose spaces
            // disappeared are dropped.
            var aligned = new System.Collections.Generic.List<ScsCanalSpace>(spacesAfter.Count);
            foreach (var space in spacesAfter)
            {
                // Matching is by object identity, not value. Example: before [A,B,C], after [B,D],
                // records [rA,rB,rC] → [rB, new record for D].
                var index = IndexOfReference(spacesBefore, space);
                // A match beyond the end of the record list, meaning there were fewer records than
                // old spaces, is treated as new.
                if (index >= 0 && index < canalSpaces.Count)
                {
                    aligned.Add(canalSpaces[index]);
                    continue;
                }

                var record = new ScsCanalSpace();
                record.SetData(space);
                aligned.Add(record);
            }

            // If every position holds the same record reference, the list is left untouched and
            // false is returned.
            if (IsSameSequence(aligned, canalSpaces))
            {
                return false;
            }

            // The list is updated in place so the caller's own list reference sees the new order.
            canalSpaces.Clear();
            canalSpaces.AddRange(aligned);
            return true;
        }

        /// <summary>
        /// Пишет расчетное заполнение в строки СК, соответствующие трубам; у остальных строк сбрасывает его.
        /// </summary>
        public static bool Write(
            System.Collections.Generic.IReadOnlyList<GroomingSpaceItem> spaces,
            System.Collections.Generic.IReadOnlyList<ScsCanalSpace> canalSpaces)
        {
            Guard.ThrowIf.Argument.IsNull(spaces, nameof(spaces));
            Guard.ThrowIf.Argument.IsNull(canalSpaces, nameof(canalSpaces));

            var sources = new System.Collections.Generic.List<TubeFillSource>(spaces.Count);
            foreach (var space in spaces)
            {
                // Every space whose type is not EMPTY counts as a tube.
                sources.Add(new TubeFillSource(
                    IsTube: space.SpaceType != GroomingSpaceTypeEnum.EMPTY,
                    CablesCount: space.ActualCablesCount,
                    UsedSpace: space.UsedSpace,
                    SpaceArea: space.SpaceS));
            }

            return Write(sources, canalSpaces);
        }

        /// <summary>
        /// Пишет расчетные значения в строки СК, соответствующие трубам; у остальных строк сбрасывает их.
        /// </summary>
        public static bool Write(
            System.Collections.Generic.IReadOnlyList<TubeFillSource> sources,
            System.Collections.Generic.IReadOnlyList<ScsCanalSpace> canalSpaces)
        {
            Guard.ThrowIf.Argument.IsNull(sources, nameof(sources));
            Guard.ThrowIf.Argument.IsNull(canalSpaces, nameof(canalSpaces));

            var isModified = false;
            // Numbers tubes only. Example: sources [tube, empty, tube] get physical indexes 0 and
            // 1, and the empty record is reset.
            var physicalTubeIndex = 0;

            for (var index = 0; index < canalSpaces.Count; index++)
            {
                var canalSpace = canalSpaces[index];
                // Records beyond the number of sources are treated as non-tubes and reset.
                if (index < sources.Count && sources[index].IsTube)
                {
                    var source = sources[index];
                    // Gives the percentage rounded to two decimals; e.g. used 12 of area 50 gives
                    // 24. A non-positive area gives 0 instead of dividing.
                    var fillPercent = source.SpaceArea > 0
                        ? System.Math.Round(source.UsedSpace / source.SpaceArea * 100d, 2)
                        : 0d;

                    // The result of SetCalculatedFill is OR-ed into the modification flag, so one
                    // changed record makes the whole call report a change.
                    isModified |= canalSpace.SetCalculatedFill(
                        physicalTubeIndex,
                        source.CablesCount,
                        source.UsedSpace,
                        fillPercent);
                    physicalTubeIndex++;
                    continue;
                }

                // A record is reset only when it holds fill data or a tube index, so already-clear
                // records leave the flag unchanged.
                if (canalSpace.HasCalculatedFill || canalSpace.PhysicalTubeIndex >= 0)
                {
                    canalSpace.ResetCalculatedFill();
                    isModified = true;
                }
            }

            return isModified;
        }

        /// <summary>
        /// Returns the first index holding this exact instance, or -1 when absent.
        /// </summary>
        private static int IndexOfReference(
            System.Collections.Generic.IReadOnlyList<GroomingSpaceItem> spaces,
            GroomingSpaceItem space)
        {
            for (var index = 0; index < spaces.Count; index++)
            {
                if (ReferenceEquals(spaces[index], space))
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// True only when both lists have the same count and the same instances in the same order.
        /// </summary>
        private static bool IsSameSequence(
            System.Collections.Generic.List<ScsCanalSpace> first,
            System.Collections.Generic.List<ScsCanalSpace> second)
        {
            if (first.Count != second.Count)
            {
                return false;
            }

            for (var index = 0; index < first.Count; index++)
            {
                if (!ReferenceEquals(first[index], second[index]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Расчетные значения сегмента для записи в СК.
        /// </summary>
        public sealed record TubeFillSource(
            bool IsTube,
            int CablesCount,
            double UsedSpace,
            double SpaceArea);
    }
}
