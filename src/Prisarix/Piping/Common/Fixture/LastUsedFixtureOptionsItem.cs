/*
 * Last-used menu entry that holds a fixture database id and its display label. FixtureBaseOptions
 * fills both but restores only the id.
 */
using Prisarix.Acad.FloatingPropertyPage;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Для хранения последних использованных опций арматуры.
    /// </summary>
    public class LastUsedFixtureOptionsItem : LastSelectedMenuItem
    {
        public int DbId { get; set; }
        public string DbStr { get; set; }

        public override string ToString()
        {
            // A null label shows as "-", while the tooltip returns DbStr as it is, null included.
            if (DbStr == null)
                return "-";
            return DbStr ?? "";
        }

        protected override string GetToolTip()
        {
            return DbStr;
        }
    }
}
