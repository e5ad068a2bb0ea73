using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	/// <summary>
	/// Определяет экземпляр модели или аннотации, созданной путем объединения
	/// по крайней мере двух других элементов. Группа в Revit "разборная" –
	/// ее можно разъединить обратно на составляющие элементы
	/// </summary>
	public sealed class RevitGroup: RevitElement, IRevitGroup
	{
		#region Fields

		private readonly Group _group;

		#endregion

		#region Constructors

		public RevitGroup(Group group)
			: base(group)
		{
			Guard.ThrowIf.Argument.IsNull(group, nameof(group));
			_group = group;
		}

		#endregion

		#region IRevitGroup Members

		/// <summary>
		/// Ids are converted to the add-in's own id type. Enumeration is deferred until the result
		/// is iterated.
		/// </summary>
		public IEnumerable<RevitElementId> GetMemberIds()
		{
			return _group.GetMemberIds().Select(id => id.ToPrisarixId());
		}

		/// <summary>
		/// Ungroups as soon as it is called, because the Revit call runs before Select. Only the
		/// conversion of the returned ids is deferred.
		/// </summary>
		public IEnumerable<RevitElementId> UngroupMembers()
		{
			return _group.UngroupMembers().Select(id => id.ToPrisarixId());
		}

		#endregion
	}
}
