/*
 * Supplies fixed UGO parameters for wire sheets: relative X 0.8, scale 1.0, and the note returned
 * unchanged as the UGO text.
 */
using Prisarix.CAE.Report.Ugo;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon
{
    /// <summary>
    /// Параметры UGO для листов проводов.
    /// </summary>
    [Component]
    public sealed class WiresUgoCreateParams : IUgoCreateParams
    {
        public float RelativeX { get; } = 0.8f;
        public float Scale { get; } = 1.0f;

        public string GetUgoText(string ugoNote)
        {
            return ugoNote;
        }
    }
}
