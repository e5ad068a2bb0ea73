/*
 * Holds one named default height as a setting item, keeping the value in millimetres in HeightMm
 * and deriving the obsolete Height from it. Column attributes describe how each property appears
 * as a grid column. SettingName returns Name.
 */
using Prisarix.Reflection;
using Prisarix.Utils;
using System;

namespace Prisarix.CAE
{
    /// <summary>
    /// Запись о базоаых высотах
    /// </summary>
    public sealed class CaeDefHeightRecord : ISettingItem
    {
        /// <summary>
        /// Leaves every property at its default: null strings and a height of zero.
        /// </summary>
        public CaeDefHeightRecord ()
        {
        }

        public CaeDefHeightRecord(string name, string descName, double defHeight)
        {
            Name     = name;
            DescName = descName;
            HeightMm = defHeight;
        }

        [ColumnInfo (Name = "Name", Text = Localization.PlatformLocalizationKeys.NameObject, ColumnNumber = 1, Visible = false)]        
        public string Name { get; set; }
        
        [ColumnInfo(Name = "DescName", Text = Localization.PlatformLocalizationKeysEx.Value, ColumnNumber = 2, ReadOnly = true, Width = 85, Serialize = false)]
        public string DescName { get; set; }

        [ColumnInfo(Name = "Height", Text = Localization.PlatformLocalizationKeys.OptionTypeAdvanced, Visible = false)]
        [Obsolete]
        public double Height 
        { 
            // Height is HeightMm divided by 1000, and setting it multiplies by 1000. For example,
            // HeightMm 2500 reads as 2.5, and setting Height to 1.2 stores 1200.
            get => HeightMm/1000; 
            set => HeightMm = value*1000; 
        }
        
        [ColumnInfo(Name = "HeightMm", Text = Localization.PlatformLocalizationKeys.WallLxtInstanceLineOffset, ColumnNumber = 3, Width = 15, Serialize = false)]
        public double HeightMm { get; set; }

        public string SettingName => Name;
    }
}
