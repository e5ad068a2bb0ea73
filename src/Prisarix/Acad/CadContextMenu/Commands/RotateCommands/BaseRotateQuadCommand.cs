/*
 * Shared base for fixed-angle rotation menu commands. Subclasses supply the allowed object types,
 * angle, axis, name and label. Availability and execution go to fresh RotateCommandSupportChecker
 * and RotateCommandAction instances on every call, which receive those abstract values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	public abstract class BaseRotateQuadCommand : IQuadMenuCommand
	{
		public abstract List<WiseObjectType> SupportedTypes { get; }
		public abstract double Angle { get; }
		public abstract Point3d RotAxe { get; }
		public abstract string Name { get; }
		public abstract string Label { get; }

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var checker = new RotateCommandSupportChecker();
			return checker.Support(objects, SupportedTypes);
		}

		public void Invoke(ReadOnlyCollection<IAcadObject> objects)
		{
			var act = new RotateCommandAction();
			act.Invoke(objects, Angle, RotAxe);
		}

		/// <summary>
		/// Rotation accepts multi-object selections.
		/// </summary>
		public bool SupportMultipleObjects => true;
	}
}
