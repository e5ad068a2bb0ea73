/*
 * Defines visibility filters for properties of gutter mount-system parts (IDbGcMsPart) and tree
 * items. Two filters read part flags directly: IsEnabled alone, or IsEnabled together with IsUse.
 * IsDbGcMsPartsFilterProperty instead walks the item's ancestors in the tree.
 * IsDbGcMsPartsEnabledAndFilter combines that ancestor check with IsEnabled. Every filter
 * evaluates on each read of Visible and caches nothing.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible
{
    public class PropertyVisible
    {
        public PropertyVisible(){}

        public sealed class IsDbGcMsPartsEnabled : IFilterPropertyProvider
        {
            private readonly IDbGcMsPart _part;

            public IsDbGcMsPartsEnabled(IDbGcMsPart part)
            {
                Guard.ThrowIf.Argument.IsNull(part, nameof(part));
                _part = part;
            }

            public bool Visible
            {
                get
                {
                    return _part.IsEnabled;
                }
            }
        }

        public sealed class IsDbGcMsPartsEnabledAndFilter : IFilterPropertyProvider
        {
            private readonly IDbGcMsPart _part;
            public IsDbGcMsPartsEnabledAndFilter(IDbGcMsPart part)
            {
                Guard.ThrowIf.Argument.IsNull(part, nameof(part));
                _part = part;
            }

            public bool Visible
            {
                get 
                {
                    var isPropertyVisibleTrue = new IsDbGcMsPartsFilterProperty(_part);
                    // The ancestor walk runs before IsEnabled is read. Both are always evaluated,
                    // and the property is shown only when both are true.
                    bool isduiss = isPropertyVisibleTrue.Visible;
                    
                    bool isvisible = _part.IsEnabled;

                    return isduiss == true && isvisible == true;
                }
            }
        }

        public sealed class IsDbGcMsPartsEnabledAndUse : IFilterPropertyProvider
        {
            private readonly IDbGcMsPart _part;

            public IsDbGcMsPartsEnabledAndUse(IDbGcMsPart part)
            {
                Guard.ThrowIf.Argument.IsNull(part, nameof(part));
                _part = part;

            }
            public bool Visible
            {
                get
                {
                    var someoneDbGc = _part;
                    // Both IsEnabled and IsUse must be set, so an enabled part that is not in use
                    // stays hidden.
                    return someoneDbGc != null && someoneDbGc.IsEnabled && someoneDbGc.IsUse;
                }
            }
        }

        public sealed class IsDbGcMsPartsFilterProperty : IFilterPropertyProvider
        {
            private readonly IItem _item;
            
            /// <summary>
            /// Accepts any IItem, so the same ancestor test serves parts and other tree items
            /// alike.
            /// </summary>
            public IsDbGcMsPartsFilterProperty(IItem item)
            {
                Guard.ThrowIf.Argument.IsNull(item, nameof(item));
                _item = item;
            }

            public bool Visible
            {
                get 
                {
                    return IsVisible();
                }
            }

            /// <summary>
            /// Walks from the direct parent up to the root without testing the item itself.
            /// Example: a part whose grandparent is an IDbGcMountSystem returns false on the second
            /// step, while an item with no parent returns true at once.
            /// </summary>
            private bool IsVisible()
            {
                var parent = _item.Parent;
                while (parent != null)
                {
                    if (parent is IDbGcMountSystem || parent is IDbScsGutterUtilitySet)
                    {
                        return false;
                    }
                    parent = parent.Parent;
                }
                return true;
            }
        }    
    }
}
