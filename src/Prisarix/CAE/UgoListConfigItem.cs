/*
 * Report config storing one integer paper id under the PaperId column.
 */
using Prisarix.Acad.Module;
using Prisarix.Reflection;

namespace Prisarix.CAE;

public sealed class UgoListConfigItem : Config
{
    [Property(Text = "DEBUG: PaperId")]
    [ColumnInfo(Name = "PaperId")]
    public int PaperId { get; set; }
}
