/*
 * Defines a sealed report document that holds an ItemComposite tree in Schema and a settable
 * IsDirty flag. It returns empty strings for its schema name, config name and ToString. Stamp data
 * is hidden and its property is not shown. SchemaReportCreator builds new instances.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Reflection;

namespace Prisarix.OPS.Reports.SchemaReport
{
    [NotForAutoTest]
    public sealed class OpsSchemaReport : ReportDocument, BrineRiaDirty
    {
        /// <summary>
        /// Same value LevelItem checks for when choosing the floor label over a numbered level.
        /// </summary>
        public const int UnknownLevel = int.MinValue;

        internal ItemComposite Schema { get; set; }
        public override string GetSchemaName()
        {
            return string.Empty;
        }

        public override string GetConfigName()
        {
            return string.Empty;
        }

        public override string ToString()
        {
            return string.Empty;
        }

        [Prisarix.Reflection.Property(Visible = false)]
        public override bool IsStampDataVisible => false;

        public bool IsDirty { get; set; }
    }
}
