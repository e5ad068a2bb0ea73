/*
 * Adapts an ISecondFiderNamePropertySelector to ISelectObjectEditorSelector; the constructor
 * rejects a null selector and Select returns its feeder name choice unchanged.
 */
using Prisarix.Guard;
using Prisarix.Kit.Editors;

namespace Prisarix.Electrica
{
	public class SecFiderNamePrpSelector : ISelectObjectEditorSelector
	{
		readonly ISecondFiderNamePropertySelector _propertySelector;

		public SecFiderNamePrpSelector(ISecondFiderNamePropertySelector propertySelector)
		{
			Guard.ThrowIf.Argument.IsNull(propertySelector, "propertySelector");
			_propertySelector = propertySelector;
		}

		#region Implementation of ISelectObjectEditorSelector

		public object Select()
		{
			return _propertySelector.SelectSecFiderNamePrp();
		}

		#endregion
	}
}
