/*
 * Base class for fider gadgets whose quantity is entered by the user, stored with the database
 * record and shown in the property grid.
 */
using Prisarix.Data;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

public abstract class DbCustomCountFiderGadget : DbObjectProvider {

    /// <summary>
    /// Defaults to one unit per gadget.
    /// </summary>
    private int _count = 1;

    [DatabaseSerializable]
    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.RefSpecCount, Category = PlatformLocalizationDictionary.RefComponent)]
    public override int Count {
        get { return _count; }
        // Stores the value without range checks, so zero or negative values are kept, and then
        // raises a change notification for "RectTitle".
        set {
            _count = value;
            InvokePropertyChanged("RectTitle");
        }
    }

}
