/*
 * Holds one floor number for a floor-sheet node and keeps the node's display title in step with
 * it. The number can be set directly through RoomFloor or as text through Floors. Either setter
 * stores the value and then rebuilds the title from a localized "floor {0}" format. As a structure
 * node it can always accept children and can never be moved up or down. It can be removed only
 * when it has a parent and is not the first entry in that parent's content list.
 */
using System;
using System.Drawing;
using Prisarix.Acad;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.Equipment
{
    [Obsolete]
    [UgoType(6035, Text = PlatformLocalizationDictionary.Этажный_лист, Version = 6)]
    public sealed class TbStandPipeFloor : VsDataObject, IStructureCompose
    {
        private int _roomFloor;
        public const int Version = 6;

        public TbStandPipeFloor(IAcadNet net)
            : base(net)
        {
            TitleName = LocalizationManager.Localize(PlatformLocalizationDictionary.Этажный_лист);
        }

        bool IStructureCompose.IsCanAddToObj
        {
            get { return true; }
        }

        /// <summary>
        /// Removal is refused when there is no parent. It is also refused when this object is
        /// element 0 of the parent's ContentList, so the first floor sheet under a parent always
        /// stays.
        /// </summary>
        bool IStructureCompose.IsCanRemoveObj
        {
            get
            {
                if (ParentObject == null) return false;
                if (ParentObject.ContentList[0] == this) return false;
                return true;
            }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return false; }
        }

        public override Enum Image
        {
            get { return Images.Floor; }
        }

        /// <summary>
        /// The localized format receives RoomFloor as its {0} argument, so floor 3 yields that
        /// format filled with "3".
        /// </summary>
        public void UpdateTitleName()
        {
            string name = LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.Этаж__0_);
            TitleName = string.Format(name, RoomFloor);
        }

        [UgoProperty]
        public string Floors
        {
            get { return RoomFloor.ToString(); }
            set
            {
                var floorNumbers = TbFloorContour.ParseFloorNumbers(value);
                // Only the first parsed number is kept, and text that yields no numbers sets floor
                // 0. The backing field is written directly, so the RoomFloor setter is not
                // re-entered, and the title is refreshed explicitly below.
                _roomFloor = floorNumbers.Length > 0 ? floorNumbers[0] : 0;
                UpdateTitleName();
            }
        }

        [Property(Text = CaeProjectLocalizationDictionary.Этаж,
                   Category = PlatformLocalizationDictionary.Параметры_расчета)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.IsAppTypeHeating))]
        public int RoomFloor
        {
            get { return _roomFloor; }
            set
            {
                _roomFloor = value;
                UpdateTitleName();
            }
        }

        public override string ToString()
        {
            return LocalizationManager.Localize(PlatformLocalizationDictionary.Этажный_лист);
        }
    }
}
