/*
 * Counts the area objects in an owner's contour whose pattern-item output equals the owner's,
 * element by element; a null pattern item or missing contour gives 0.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Studio.NoteCore;

namespace Prisarix.Toolware;

public class ContourNoteGrouping<TOwner,TContour>
        where TOwner :class, IAreaObject
        where TContour :class, IAreaContour
    {
        /// <summary>
        /// Re-entrancy guard: a call made while another count on the same instance is running
        /// returns 0, and the finally block resets it even when Process throws.
        /// </summary>
        private bool NoteInProcess { get; set; }
        public int CountInContour(TOwner owner, INotePatternItem patternItem)
        {
            if (NoteInProcess) return 0;
            try
            {
                NoteInProcess = true;
                if (patternItem == null) return 0;

                var contour = owner.GetContour<TContour>();
                if (contour == null) return 0;

                var thisNote = patternItem.Process(owner);

                var thisContourCount = contour.GetAreaObjects<TOwner>().Count(obj => thisNote.SequenceEqual(patternItem.Process(obj)));
                return thisContourCount;
            }
            finally
            {
                NoteInProcess = false;
            }
        }
    }
