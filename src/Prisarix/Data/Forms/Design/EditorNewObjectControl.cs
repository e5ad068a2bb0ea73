/*
 * Supplies IDbEditorNewObject selectors to DbEditorNewObject by asking the container for a TD,
 * handing it the owner object; a null container is rejected at construction.
 */
using Prisarix.Common.Guard;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.Design
{
	[Component]
	public sealed class EditorNewObjectControl : IEditorNewObjectControl
	{
		private readonly IContainer _container;

		public EditorNewObjectControl(IContainer container)
		{
			Guard.ThrowIf.Argument.IsNull(container, "container");

			_container = container;
		}

		public IDbEditorNewObject GetSelector<TD>(object obj) where TD : IDbEditorNewObject
		{
			return _container.Resolve<TD>(obj);
		}
	}
}
