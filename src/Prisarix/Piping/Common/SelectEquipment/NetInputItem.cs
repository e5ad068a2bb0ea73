/*
 * A tree node for one net input, whose children are device group items made by a factory. After a
 * device's properties change, RegroupItem moves the device or merges its group so that each child
 * group keeps only matching devices. The node's text is refreshed when the input raises a TreeText
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.SelectEquipment
{
	public sealed class NetInputItem : ItemComposite
    {
        private readonly ITbDeviceGroupItemFactory _groupItemFactory;

        public NetInputItem(
			INetInput input,
            ShowObjectsOnPlanDelegate showObjects,
            ITbDeviceGroupItemFactory groupItemFactory)
		{
			Input = input;
			ShowObjects = showObjects;
			IsCategorized = true;
            _groupItemFactory = groupItemFactory;

            // Only a "TreeText" change refreshes the text and re-raises a change for Input; other
            // input property changes are ignored.
            Input.PropertyChanged += (_, e) =>
			{
				if (e.PropertyName == "TreeText")
				{
					OnTextChanged();
					InvokePropertyChanged(nameof(Input));
				}
			};
		}

        public void AddDeviceGroups(IEnumerable<DeviceGroup> deviceGroups)
        {
            // Groups for which the factory returns null are skipped.
            foreach (var groupItem in deviceGroups
                .Select(deviceGroup => _groupItemFactory.CreateGroupItem(deviceGroup))
				.Where(gr => gr != null))
            {
                Children.Add(groupItem!);
            }
        }

		[SubProperty]
		public INetInput Input { get; }

		public ShowObjectsOnPlanDelegate ShowObjects { get; set; }

		public override string Text => string.Format(
			PipingCommonLocalizationDictionary.Система_0_.GetLocalizedString(),
			Input.InputName);

		public override IEnumerable<Enum> Images => new List<Enum> {Common.Images.Joint};

        /// <summary>
        /// Dispatches on runtime type: a device item may move between groups, and a group item may
        /// absorb another matching group.
        /// </summary>
        public void RegroupItem(object deviceItem)
		{
			if (deviceItem is TbDeviceItem childDeviceItem)
			{
				RegroupItem(childDeviceItem);
			}

			if (deviceItem is TbDeviceGroupItemBase deviceGroup)
			{
				RegroupItem(deviceGroup);
			}
		}

		private void RegroupItem(TbDeviceItem deviceItem)
		{
			// A device that is not inside a group, or that still matches its group's other
			// members, stays where it is.
			var parentGroup = deviceItem.GetParent<TbDeviceGroupItemBase>();
			if (parentGroup == null)
			{
				return;
			}
			
			if (parentGroup.DeviceGroup.IsSuitedGroup(deviceItem.Device))
			{
				return;
			}

			// A device that is its group's only child is not moved; the group is only refreshed.
			if (parentGroup.Children.Count == 1)
			{
				parentGroup.RefreshInTree();
				return;
			}

			parentGroup.Remove(deviceItem);
			parentGroup.RefreshInTree();

			// Otherwise the device goes to the first other group that accepts it, or to a new
			// one-device group made by the factory.
			var groupItem = Children.OfType<TbDeviceGroupItemBase>()
				.FirstOrDefault(child => child.DeviceGroup.IsSuitedGroup(deviceItem.Device));
			if (groupItem == null)
			{
                var deviceGroup = new DeviceGroup();
                deviceGroup.Devices.Add(deviceItem.Device);
                groupItem = _groupItemFactory.CreateGroupItem(deviceGroup);
                Children.Add(groupItem!);
			}
			else
			{
				groupItem.Add(deviceItem);
				groupItem.RefreshInTree();
			}
		}

		private void RegroupItem(TbDeviceGroupItemBase deviceGroupItem)
		{
			// Looks for another group whose members match this group's first device. If one is
			// found, its device items move into this group and that group is removed.
			var suitedGroup = Children.OfType<TbDeviceGroupItemBase>()
				.FirstOrDefault(g => g != deviceGroupItem && g.DeviceGroup.IsSuitedGroup(deviceGroupItem.DeviceGroup.FirstDeviceNode));
			if (suitedGroup != null)
			{
				MergeGroups(deviceGroupItem, suitedGroup);
			}
		}

		/// <summary>
		/// dstGroup is refreshed before srcGroup is removed from the children.
		/// </summary>
		private void MergeGroups(TbDeviceGroupItemBase dstGroup, TbDeviceGroupItemBase srcGroup)
		{
			foreach (var child in srcGroup.Children.OfType<TbDeviceItem>())
			{
				dstGroup.Add(child);
			}

			dstGroup.RefreshInTree();
			Children.Remove(srcGroup);
		}
	}
}
