using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Tables
{
    /// <summary>Pomocné cesty k totožnosti záznamov projektu.</summary>
    public static class ProjectRowExtensions
    {
        /// <summary>Kľúč záznamu v <see cref="ProjectStore"/>: jeho tabuľka a identita.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="element"/> je nezadaný.
        /// </exception>
        public static ProjectRowKey Key(this DbAsuSystemElement element)
        {
            // The key pairs the table type with DbId, so rows of different tables that share a
            // DbId still get different keys.
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            return new ProjectRowKey(typeof(DbAsuSystemElement), element.DbId);
        }
        /// <summary>Kľúč záznamu v <see cref="ProjectStore"/>: jeho tabuľka a identita.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="cabinet"/> je nezadaný.
        /// </exception>
        public static ProjectRowKey Key(this DbAsuCabinet cabinet)
        {
            Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
            // The table part is fixed to DbAsuCabinet, the type this overload takes, whatever
            // subtype the argument is at runtime.
            return new ProjectRowKey(typeof(DbAsuCabinet), cabinet.DbId);
        }
        /// <summary>Kľúč záznamu v <see cref="ProjectStore"/>: jeho tabuľka a identita.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="node"/> je nezadaný.
        /// </exception>
        public static ProjectRowKey Key(this DbAsuNodeInstance node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            return new ProjectRowKey(typeof(DbAsuNodeInstance), node.DbId);
        }
        /// <summary>Kľúč záznamu v <see cref="ProjectStore"/>: jeho tabuľka a identita.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="controller"/> je nezadaný.
        /// </exception>
        public static ProjectRowKey Key(this DbAsuCabinetDevice controller)
        {
            Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
            // The key is filed under DbAsuCabinetDevice even though the parameter is named
            // controller, so it matches keys built for any cabinet device.
            return new ProjectRowKey(typeof(DbAsuCabinetDevice), controller.DbId);
        }
        /// <summary>Kľúč záznamu v <see cref="ProjectStore"/>: jeho tabuľka a identita.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="link"/> je nezadaný.
        /// </exception>
        public static ProjectRowKey Key(this DbAsuDeviceLink link)
        {
            Guard.ThrowIf.Argument.IsNull(link, nameof(link));
            return new ProjectRowKey(typeof(DbAsuDeviceLink), link.DbId);
        }
        /// <summary>Prvky sú zhodné, ak majú zhodný kľúč.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="element"/> je nezadaný.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="other"/> je nezadaný.
        /// </exception>
        public static bool IsSame(this DbAsuSystemElement element, DbAsuSystemElement other)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            // Identity is compared, not fields, so two separately loaded copies of the same row
            // count as the same, and a changed copy still matches its original.
            return element.Key() == other.Key();
        }
        /// <summary>Prvky sú zhodné, ak majú zhodný kľúč.</summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="node"/> je nezadaný.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="other"/> je nezadaný.
        /// </exception>
        public static bool IsSame(this DbAsuNodeInstance node, DbAsuNodeInstance other)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            // Both arguments must be non-null; with the same DbId, two instances are the same even
            // when their other fields differ.
            return node.Key() == other.Key();
        }
    }
}
