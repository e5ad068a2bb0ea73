/*
 * Creates text notes in the drawing through the injected attribute manager. One method makes a
 * level note with initial text "+0.000" and the other an incline note with initial text "0.00".
 * Both pass the caller's shift through unchanged, along with fixed numeric arguments that differ
 * between the two kinds.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.Acad.PropertyPages
{
    /// <summary>
    /// Добавление примечаний к объектам
    /// </summary>
    [Component]
    public sealed class AcadTextNoteMgr : IAcadTextNoteMgr
    {
        private readonly IWoAttributeManager _woAttributeManager;

        public AcadTextNoteMgr(IWoAttributeManager woAttributeManager)
        {
            // A missing manager fails at construction rather than on the first note.
            Guard.ThrowIf.Argument.IsNull(woAttributeManager, nameof(woAttributeManager));

            _woAttributeManager = woAttributeManager;
        }

        public void CreateLevelNote(double noteShift)
        {
            string[] args = { "+0.000" };
            _woAttributeManager.AddNote(
                1,
                5.ToString(),
                3,
                args,
                true,
                noteShift);
        }

        public void CreateInclineNote(double noteShift)
        {
            string[] args = { "0.00" };
            _woAttributeManager.AddNote(
                5,
                30.ToString(),
                -1,
                args,
                true,
                noteShift);
        }
    }
}
