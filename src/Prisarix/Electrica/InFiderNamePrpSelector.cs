/*
 * Adapts an IInFiderNamePropertySelector to ISelectObjectEditorSelector so an object selector
 * editor can pick an input feeder name; Select forwards the call and returns its result unchanged.
 */
using System;
using Prisarix.Guard;
using Prisarix.Kit.Editors;

namespace Prisarix.Electrica
{
		public class InFiderNamePrpSelector : ISelectObjectEditorSelector
        {
            readonly IInFiderNamePropertySelector _propertySelector;

			public InFiderNamePrpSelector(IInFiderNamePropertySelector propertySelector)
			{
                Guard.ThrowIf.Argument.IsNull(propertySelector, "propertySelector");
                _propertySelector = propertySelector;
			}

            #region Implementation of ISelectObjectEditorSelector

            public Object Select()
            {
                return _propertySelector.SelectInFiderNamePrp();
            }

            #endregion
        }
}
