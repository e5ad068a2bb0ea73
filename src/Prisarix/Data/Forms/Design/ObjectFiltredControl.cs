/*
 * Supplies filter selectors to DbEditorNewObjectFiltred by resolving TD from the container with
 * the owner object as argument; a null container is rejected at construction.
 */
using Prisarix.Common.Guard;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.Design
{
	[Component]
	public sealed class ObjectFiltredControl : IObjectFiltredControl
	{
		private readonly IContainer _container;

		public ObjectFiltredControl(IContainer container)
		{
			Guard.ThrowIf.Argument.IsNull(container, "container");

			_container = container;
		}

		public IDbEditorNewObjectFiltred GetSelector<TD>(object obj) where TD : IDbEditorNewObjectFiltred
		{
			return _container.Resolve<TD>(obj);
		}
	}
}
