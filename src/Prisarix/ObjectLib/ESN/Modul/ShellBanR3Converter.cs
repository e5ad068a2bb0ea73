/*
 * Converts old shell boards to a new object type in place. Convert loads the bank, converts
 * feeders and gathers the ids of objects of the six old UGO types. For each object it moves panel
 * contents into the board, changes the type to 3099, reopens the object under the new type, copies
 * its fields, remaps its DbId through a static cache and saves it. That cache lives in
 * DbShellBanR3Converter and is shared across instances; Clear empties it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.DbConverters;
using Prisarix.Utils;
using DbBoardConverter = Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter;

namespace Prisarix.ObjectLib.ESN.Modul
{
    #region Класcы InterfaceImplementation

    [Component]
    public sealed class ShellBanR3Converter: IShellBanR3Converter
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly ICaeUtilityService _caeUtilityService;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IAcadNetFactory _netFactory;

        public ShellBanR3Converter(IWoObjectFactory woObjectFactory,
                                      ICaeUtilityService caeUtilityService,
                                      IWoBankCollection bankCollectionService,
                                      IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(caeUtilityService, nameof(caeUtilityService));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _woObjectFactory = woObjectFactory;
            _caeUtilityService = caeUtilityService;
            _bankCollectionService = bankCollectionService;

            _netFactory = netFactory;
        }

        public static void Clear()
        {
            DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe.Clear();
        }

        [Obsolete]
        public void Convert()
        {
            // Loaded before the GetBankColl calls below query it.
            _bankCollectionService.LoadBank();

            ConvertFiders();

            List<GlobalId> shellsIds = new List<GlobalId>();

            GlobalId[] arrTmpAcId = default;
            // Each GetBankColl call overwrites arrTmpAcId and its ids are appended, so shellsIds
            // ends up holding the objects of all six types.
            foreach (int ugoId in GetOldShellUgoIds())
            {
                _bankCollectionService.GetBankColl(out arrTmpAcId, ugoId);
                shellsIds.AddRange(arrTmpAcId);
            }

            foreach (GlobalId acId in shellsIds)
            {
                // Each object is opened in a fresh net; a null object throws and stops the loop,
                // leaving earlier objects already saved.
                IAcadObject obj = _netFactory.NewNet().OpenObject(acId);
                
                if (obj is null)
                    throw new Exception("OldShellConverter: srcObj == null");

                // Runs before the type change so the moved children and DbId are on obj when its
                // fields are copied.
                if (obj is ElPanelBoard elPanelBoard)
                    MoveFromPanelToBoard(elPanelBoard);

                _woObjectFactory.ChangeWoType(acId, 3099);

                // obj is still the instance from before ChangeWoType, so the object is reopened in
                // a new net to get its new type.
                IAcadObject destObj = _netFactory.NewNet().OpenObject(acId);
                if (destObj is null)
                    throw new Exception("OldShellConverter: destObj == null");

                AcadObjectCloner.CopyFieldsWithReferences(obj, destObj);

                // The as casts give null for anything that is not an ElBaseBoard, and SetDbId then
                // keeps the copied DbId.
                SetDbId(obj as ElBaseBoard, destObj as ElBaseBoard);

                destObj.SaveMe();
            }
        }

        private void ConvertFiders()
        {
            IAcadNet net = _netFactory.NewNet();
            net.Load();

            ArrayList nodes = new ArrayList();
            // The nodes are copied into a separate list before the loop, so changes to net.Nodes
            // during conversion do not disturb the iteration.
            nodes.AddRange(new List<INode>(net.Nodes));

            foreach (INode node in nodes)
                if (node is ElFider fider)
                {
                    fider.ConvertObjToChildren();
                    _caeUtilityService.ConvertTypicalUtilityToPersonal(fider);
                }
        }

        [Obsolete]
        private void MoveFromPanelToBoard(ElPanelBoard elPanelBoard)
        {
            if (elPanelBoard.Panel is null)
                return;

            // The board takes the panel's DbId, receives the panel's children, and drops the panel
            // from its own content list.
            elPanelBoard.DbId = elPanelBoard.Panel.DbId;

            foreach (IAcadObject child in elPanelBoard.Panel.ContentList)
                elPanelBoard.AddChild(child);

            elPanelBoard.ContentList.Remove(elPanelBoard.Panel);
        }

        private static IEnumerable<int> GetOldShellUgoIds() =>
            new List<int>
            {
                ElechLibrary.ElBoardMScb,       //3027
                ElechLibrary.ElBoardMSChb,      //3031
                ElechLibrary.ElBoardMSScb,      //3029
                ElechLibrary.ElBoardMSShb,      //3091
                ElechLibrary.ElBoardMShb,       //3034
                ElechLibrary.ElBoardMShb2       //3032
            };

        private static void SetDbId(ElBaseBoard srcObj, ElBaseBoard destObj)
        {
            if (srcObj is null || destObj is null)
                return;

            Type dbType = srcObj.GetBoardDbType();
            
            // The lookup is by database type, then by the old DbId; a miss at either step keeps
            // the copied value. With a cache entry mapping 5 to 12, DbId 5 becomes 12 and DbId 7
            // stays 7.
            if (!DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe.TryGetValue(dbType, out var ids))
                return;

            if (!ids.TryGetValue(srcObj.DbId, out int dbId))
                return;

            destObj.DbId = dbId;
        }
    }

    #endregion

}
