/*
 * Prepares newly created objects. Initialize registers this instance as the shells' group default
 * value setter and subscribes to creation events. When a created batch contains crosses, each
 * cross is rebuilt with one profile per column of its database record. Otherwise every created
 * distribution shell gets a connection group panel filled with defaults from the value setting
 * service. Created room extensions receive the static square-per-workplace default.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ModuleBase;
using Prisarix.Studio;
using Prisarix.SCS.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.SCS.Module;
using Prisarix.ObjectLib.SCS.ScsContours;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    public sealed class ScsObjectsCreator : CwComponent, IScsObjectsCreator, IShellGroupCreator
    {
        private readonly IScsValueSettingService _scsValueSettingService;

        private readonly IObjectCreatorNotifier _objectCreatorNotifier;

        public ScsObjectsCreator(IScsValueSettingService scsValueSettingService, IObjectCreatorNotifier objectCreatorNotifier)
        {
            _scsValueSettingService = scsValueSettingService;
            _objectCreatorNotifier = objectCreatorNotifier;
        }

        public override void Initialize()
        {
            // Registered statically, so shells reach this instance without injection. The event
            // handlers are attached only here.
            ScsShellDistr.GroupDefaultValueSetter = this;
            _objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
            _objectCreatorNotifier.DoObjectCreated += OnCreateData;
        }

        public void AddConnectionGroup(ScsShellDistr shell)
        {
            // The group panel is created on the shell's paper and given defaults before Load. Its
            // slot number is read from the shell after the group is attached.
            var gp = shell.Net.ObjectFactory.CreateDo<ScsGroupPanel>(shell.AcId.paperId);
            SetDefaultValues(gp);
            gp.Load();
            gp.DescriptionName = ScsCoreLocalizationDictionary.ГруппаПодключений.GetLocalizedString();
            shell.AddChild(gp);
            int slotNumber = shell.LastFreeCellIndex;
            gp.SlotNumber = slotNumber;
            shell.SaveMe();
        }

        private void OnCreateDevice(object obj, MultipleObjectsArgs createArg)
        {
            List<ScsBaseCross> crosses = createArg.ArgObjects.OfType<ScsBaseCross>().ToList();

            // A batch with any cross builds only the crosses and returns, so shells in that batch
            // get no connection group.
            if (!crosses.IsEmpty())
            {
                crosses.ForEach(CreateCross);
                return;
            }

            createArg.ArgObjects
                .OfType<ScsShellDistr>()
                .ForEach(AddConnectionGroup);
        }

        private void OnCreateData(object obj, ObjectArg createArg)
        {
            var roomExtension = createArg.ArgObject as ScsRoomExtension;
            if (roomExtension != null)
            {
                CreateRoomExtension(roomExtension);
            }
        }

        private void CreateRoomExtension(ScsRoomExtension roomExtension)
        {
            roomExtension.SquarePerWp = ScsRoomExtension.SquarePerWpStatic;
            roomExtension.Save();
        }

        private static void CreateCross(ScsBaseCross cross)
        {
            // A cross without a database reference is kept out of the specification and saved with
            // its children intact.
            if (cross.IsEmptyDbRef())
            {
                cross.IsSpec = false;
                cross.SaveMe();
                return;
            }

            cross.IsSpec = true;

            int profileCount = cross.Db.ColumnCount;
            // Existing children are removed so profiles are rebuilt from scratch. Columns are
            // numbered from 1: a record with 3 columns gives profiles for columns 1, 2 and 3.
            cross.RemoveAllChildren();

            int column = 1;
            for (int i = 0; i < profileCount; i++)
            {
                ScsReplaceService.AddProfile(cross, column);
                column++;
            }

            cross.SaveMe();
        }

        /// <summary>
        /// Copies the current settings into the group. The main panel, phone cross, commutation and
        /// second view each get a database id, order and description name, the last three also an
        /// on/off flag, followed by the distribution and attach method.
        /// </summary>
        private void SetDefaultValues(ScsGroupPanel gp)
        {
            gp.Panel.DbId = _scsValueSettingService.PanelId;
            gp.PanelOrder = _scsValueSettingService.PanelOrder;
            gp.Panel.DescriptionNamePrp = _scsValueSettingService.PanelName;

            gp.HasPhoneCross = _scsValueSettingService.HasPhoneCross;
            gp.PhonePanel.DbId = _scsValueSettingService.PhoneId;
            gp.PhoneOrder = _scsValueSettingService.PhoneOrder;
            gp.PhonePanel.DescriptionNamePrp = _scsValueSettingService.PhoneName;

            gp.HasCommutation = _scsValueSettingService.HasCommutation;
            gp.CommutationPanel.DbId = _scsValueSettingService.CommutationId;
            gp.СommutationOrder = _scsValueSettingService.СommutationOrder;
            gp.CommutationPanel.DescriptionNamePrp = _scsValueSettingService.CommutationName;

            gp.HasSecondView = _scsValueSettingService.HasSecondView;
            gp.SecondViewPanel.DbId = _scsValueSettingService.SecondPanelId;
            gp.SecondViewOrder = _scsValueSettingService.SecondViewOrder;
            gp.SecondViewPanel.DescriptionNamePrp = _scsValueSettingService.CommutationName;

            gp.DistributeByLevel = _scsValueSettingService.DistributeByLevel;
            gp.AttachMethod = _scsValueSettingService.AttachMethod;
        }
    }
}
