/*
 * Identifies project rows by a key made of the row type and its DbId, and compares rows by that
 * key, so two separately loaded objects of the same row count as the same.
 */
namespace Prisarix.ASU.Core.ProjectModel.Store
{
	using Prisarix.ObjectLib.ASU.Db.Project;

	public static class ProjectRowExtensions
	{
		#region Keyed

		/// <summary>
		/// The key uses the static row type, not the runtime type, so each overload always yields a
		/// key for its own table.
		/// </summary>
		public static ProjectRowKey Key(this DbAsuSystemElement element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			return new ProjectRowKey(typeof(DbAsuSystemElement), element.DbId);
		}

		public static ProjectRowKey Key(this DbAsuCabinet cabinet)
		{
			Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
			return new ProjectRowKey(typeof(DbAsuCabinet), cabinet.DbId);
		}

		public static ProjectRowKey Key(this DbAsuNodeInstance node)
		{
			Guard.ThrowIf.Argument.IsNull(node, nameof(node));
			return new ProjectRowKey(typeof(DbAsuNodeInstance), node.DbId);
		}

		public static ProjectRowKey Key(this DbAsuCabinetDevice controller)
		{
			Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
			return new ProjectRowKey(typeof(DbAsuCabinetDevice), controller.DbId);
		}

		#endregion

		#region Same

		/// <summary>
		/// Compares the two keys with the key type's == operator, not by object reference.
		/// </summary>
		public static bool IsSame(this DbAsuSystemElement element, DbAsuSystemElement other)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			Guard.ThrowIf.Argument.IsNull(other, nameof(other));
			return element.Key() == other.Key();
		}

		public static bool IsSame(this DbAsuNodeInstance node, DbAsuNodeInstance other)
		{
			Guard.ThrowIf.Argument.IsNull(node, nameof(node));
			Guard.ThrowIf.Argument.IsNull(other, nameof(other));
			return node.Key() == other.Key();
		}

		#endregion
	}
}
