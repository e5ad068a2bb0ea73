/*
 * Checkable tree node; its checkable children are the children that implement ICheckableItem.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit.CheckableItem;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE
{
	internal class MarkerTreeWrapper : ItemComposite, ICheckableItem
	{
		#region ICheckableItem Members

		public IEnumerable<ICheckableItem> CheckableChildren
		{
			get { return Children.OfType<ICheckableItem>(); }
		}

		#endregion

		public override bool IsCategoryCheckable
		{
			get
			{
				return true;
			}
		}

		protected override void OnCheckedChanged()
		{
			InvokePropertyChanged("IsChecked");
			// IsChecked is raised on this node and on each MarkerTreeWrapper ancestor, stopping at
			// the first parent of another type, so that parent check states get refreshed.
			for (MarkerTreeWrapper parent = Parent as MarkerTreeWrapper; parent != null; parent = parent.Parent as MarkerTreeWrapper)
			{
				parent.InvokePropertyChanged("IsChecked");
			}
		}
	}
}
