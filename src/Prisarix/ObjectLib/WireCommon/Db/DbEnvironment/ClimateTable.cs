/*
 * A database record for a climate-variant entry. It holds a main text value and a multiline
 * description, each exposed as a data field through attributes, plus a database identifier from
 * IDbIdProvider. The type is serializable, and its string form is just the Climate text.
 */
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Studio;
using Prisarix.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Properties;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    /// <summary>
    /// Registers the type as a data type for the Electrica application only, with localized display
    /// text and category.
    /// </summary>
    [DataType(
        Name = "ClimateTable",
        Text = WireCommonLocalizationDictionary.КлиматическиеИсполнения,
        Category = WireCommonLocalizationDictionary.ПараметрыИсполнения,
        Application = new[] { ApplicationTypeEnum.Electrica }
        )]
    
    [Serializable]
    public sealed class ClimateTable : INotSpecExtraEquipment, IDbIdProvider
    {
        // Starts empty rather than null, so ToString gives an empty string for a new record.
        private String _climate = String.Empty;
        [PropertyOrder(100)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ClimaticMaking,
            Name = "Climate",
            Main = true
            )]
        public String Climate
        {
            get { return _climate; }
            set { _climate = value; }
        }

        // The description is capped at 4096 characters by MaxLength and edited through the
        // MultilineEditor.
        private String _dbDescription = String.Empty;
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description,
            Name = "Description",
            EditorType = typeof(MultilineEditor),
            MaxLength = 4096
            )]
        public String DbDescription
        {
            get { return _dbDescription; }
            set { _dbDescription = value; }
        }

        // Returns the field marked Main, so anything that displays the object as text shows the
        // climate value.
        public override string ToString()
        {
            return Climate;
        }

        public Int32 DbId { get; set; }
    }
}
