/*
 * Holds a name that is shown as the object's text and raises NameChanged only when an assignment
 * actually changes it.
 */
using System;
using Prisarix.CAE.Localization;
using Prisarix.Studio;
using Prisarix.Data;

namespace Prisarix.Heating;

public class DeviceSort
{
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Main = true  )]
    
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]

    public string Name
    {
        get => _name;
        set
        {
            // The comparison is taken before the assignment, so assigning an equal string, even a
            // separate instance, raises no event.
            var hasBeenChanged = _name != value;
            _name = value;
            if( hasBeenChanged )
                NameChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    string _name = string.Empty;

    public event EventHandler? NameChanged;

    public override string ToString()
    {
        return Name;
    }
}
