using System;
using System.Collections.Generic;
using System.ComponentModel;
using CadLibTools.BimModel;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace CadLibTools.CadLibSettings
{
    /// <summary>
    /// One row of the export settings for a floor of the model: its value is the floor of the
    /// chosen database building that the model floor's objects are linked to.
    /// </summary>
    internal sealed class CadLibSettingsItemProperty : ItemProperty
    {
        private readonly CadLibBimFloor _floor;

        public CadLibSettingsItemProperty(CadLibBimFloor floor)
        {
            Guard.ThrowIf.Argument.IsNull(floor, nameof(floor));

            _floor = floor;
            Name = floor.Floor;
            Text = floor.Floor;
            Category = CadModelLocalizationDictionary.Floors.GetLocalizedString();
            // The choice is one of the database floors, listed by the converter.
            TypeConverter = new CadLibFloorValuesConverter();
        }

        public override Type PropertyType => typeof(string);

        public override Type GetPropertyType() => typeof(string);

        public override object GetValue(IItemObject owner) => _floor.CadLibFloor;

        public override void SetValue(IItemObject owner, object value)
        {
            _floor.CadLibFloor = value as string ?? string.Empty;
            OnValueChanged(owner);
        }

        public override object GetPropertyValue(object obj) => _floor.CadLibFloor;

        public override void SetPropertyValue(object obj, object value)
        {
            _floor.CadLibFloor = value as string ?? string.Empty;
        }

        /// <summary>
        /// Lists the floors of the chosen database building, with an empty first entry for no floor.
        /// </summary>
        private sealed class CadLibFloorValuesConverter : ValueListConverter<CadLibExportSettings, string>
        {
            protected override List<string> GetValues(CadLibExportSettings settings)
            {
                var floors = new List<string> { string.Empty };
                floors.AddRange(settings.CadLibFloors);
                return floors;
            }
        }
    }
}
