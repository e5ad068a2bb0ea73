/*
 * A serializable, property-grid-ready snapshot of a heating device group: project name, database
 * name, count and bypass text. The attributes set the labels, order and visibility in the grid.
 * GetValues turns the same data into localized label/value pairs, and adds the bypass row only
 * when IsBypass is set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Prisarix.Extensions;
using static Prisarix.Heating.Nets.HtDeviceNodes.PropertyVisible.PropertyVisible;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.DB.Localization;
using Prisarix.Kit.ImageContainer;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Heating.Nets.Radiators;
using static Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;
using static Prisarix.PlatformLocalizationDictionary;
using Prisarix.Heating.Nets.HtDeviceNodes.PropertyVisible;
using ImageSource = System.Windows.Media.ImageSource;

namespace Prisarix.Heating.Nets.HtDeviceNodes
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read HtRadiatorRecord instances through a reference
    /// to this base type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(HtRadiatorRecord))]
    public class HtDeviceRecordBase : IHtDeviceRecordBase
    {
        [Property(Text = HtDbLocalizationDictionary.ИмяПроекта), PropertyOrder(100)]
        public string ProjectName { get; set; }

        [Property(Text = ИмяВБД), PropertyOrder(101)]
        public string DbName { get; set; }

        /// <summary>
        /// Hidden and read-only in the grid. The count is shown through CountText and through the
        /// Количество row in GetValues.
        /// </summary>
        [Property(Text = Кол_во, ReadOnly = true, Visible = false)]
        public int Count { get; set; }

        public string CountText => string.Format(_0_шт.GetLocalizedString(), Count);

        /// <summary>
        /// Whether this row is shown is decided at run time by the HtDeviceRecordBaseIsBypass
        /// filter.
        /// </summary>
        [Property(Text = Байпас), PropertyOrder(110), DynamicPropertyFilter(typeof(HtDeviceRecordBaseIsBypass))]
        public string Bypass { get; set; }

        [Property(Visible = false)]
        public bool IsBypass { get; set; }

        /// <summary>
        /// Left out of XML serialization, so an image is not restored when a record is
        /// deserialized.
        /// </summary>
        [XmlIgnore]
        public ImageSource Image { get; set; }

        /// <summary>
        /// Virtual so derived records can add their own rows. The project, database name and count
        /// rows always come first.
        /// </summary>
        public virtual List<PropertyRecord> GetValues()
        {
            var values = new List<PropertyRecord>
            {
                new PropertyRecord(HtDbLocalizationDictionary.ИмяПроекта.GetLocalizedString(), ProjectName),
                new PropertyRecord(ИмяВБД.GetLocalizedString(), DbName),
                new PropertyRecord(Количество.GetLocalizedString(), Count),

            };
            // Keeps an empty or stale Bypass string out of the list when the device has no bypass.
            if (IsBypass)
            {
                values.Add(new PropertyRecord(Байпас.GetLocalizedString(), Bypass));
            }
            return values;
        }
    }
}
