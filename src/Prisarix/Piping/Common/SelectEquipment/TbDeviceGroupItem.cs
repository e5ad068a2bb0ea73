/*
 * Tree item for a device group that exposes the equipment database id as an editable property and
 * picks its status icon from the first device's calculation state. Setting DbId writes the id to
 * every device item, then refreshes the group's text and image. The nested provider puts a
 * validation icon beside the property when the first device has errors.
 */
using System;
using Prisarix.PipingDB;
using System.Collections.Generic;
using Prisarix.Platform;
using Prisarix.Reflection;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.CAE;
using System.Linq;
using Prisarix.Data.UI;

namespace Prisarix.Piping.Common.SelectEquipment
{

    public class TbDeviceGroupItem : TbDeviceGroupItemBase
    {
        public TbDeviceGroupItem(DeviceGroup deviceGroup)
            : base(deviceGroup)
        {
        }

        [Property(Text = PlatformLocalizationDictionary.Оборудование, Category = PlatformPropertyCategories.Specific, HasResetMenuItem = true, PropertyImageProviderType = typeof(DbIdPropertyImageProvider))]
        [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<DiviceGroupDbIdSelector>))]
        public virtual int DbId
        {
            // Read from the first device only; after a set, all devices hold the same value.
            get { return DeviceGroup.FirstDeviceNode.DbId; }
            set
            {
                SetDbIdToDevices(value);
                OnTextChanged();
                OnImagesChanged();
            }
        }

        public Type DbIdType
        {
            get { return DeviceGroup.FirstDeviceNode.DbIdType; }
        }

        void SetDbIdToDevices(int dbId)
        {
            foreach (var deviceItem in DeviceItems)
            {
                deviceItem.SetDbId(dbId);
            }
        }

        public override IEnumerable<Enum> Images
        {
            get
            {
                // Unlike the base class, this gives an unprocessed device the not-calculated icon;
                // a processed device gets the error icon if any error exists, and the calculated
                // one otherwise.
                Enum image = Prisarix.CAE.Images.NetNotCalculatedObjectHollow;

                if (DeviceGroup.FirstDeviceNode.IsProcessed)
                    image = DeviceGroup.FirstDeviceNode.Errors.Any() ? Prisarix.CAE.Images.NetCalculatedWithErrorObjectHollow : Prisarix.CAE.Images.NetCalculatedObjectHollow;

                return new List<Enum>
                {
                    image
                };
            }
        }

        protected sealed class DbIdPropertyImageProvider : IPropertyImageProvider
        {
            public PropertyImageInfo GetImage(object obj, string propertyName)
            {
                var dgi = obj as TbDeviceGroupItem;

                if (dgi == null)
                {
                    return null;
                }


                var errors = dgi.DeviceGroup.FirstDeviceNode.Errors;

                if (errors.Any())
                {
                    // Only the first error is passed along with the icon, however many exist.
                    return new PropertyImageInfo(Prisarix.Platform.Images.Validation, errors.First());
                }

                return null;

            }
        }
    }

}
