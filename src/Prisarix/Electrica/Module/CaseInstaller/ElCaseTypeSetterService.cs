/*
 * Shows the case-type dialog and groups cases into rows for it. ShowSetter loads the net and
 * builds its groups, then builds a tree with one ElCaseNode per dictating feeder shell under an
 * untyped root, and shows the form modally. If the user asks to install cases, the installer first
 * places case points and then installs database cases. The dialog then reopens on the net that
 * installation returns. GetRowsFromNode merges a node's cases into sorted rows keyed by
 * environment, split count, maximum section and DbId.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using static Prisarix.Utils.Cursors;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Module.CaseInstaller
{
    [Component]
    public sealed class ElCaseTypeSetterService : IElCaseTypeSetterService
    {
        private readonly IElCaseInstallerService _elCaseInstallerService;
        private readonly IElDbCaseInstallerService _elDbCaseInstallerService;
        private readonly IElGroupBuilder _groupNetBuilderService;
        private readonly IDialogStack _dialogStack;
        private readonly ICursor _cursor;
        private readonly IAcadNetFactory _netFactory;

        public ElCaseTypeSetterService(
            IElCaseInstallerService elCaseInstallerService,
            IElDbCaseInstallerService elDbCaseInstallerService,
            IElGroupBuilder groupNetBuilderService,
            IDialogStack dialogStack,
            ICursor cursor,
            IAcadNetFactory netFactory)
        {
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            ThrowIf.Argument.IsNull(elCaseInstallerService, nameof(elCaseInstallerService));
            ThrowIf.Argument.IsNull(elDbCaseInstallerService, nameof(elDbCaseInstallerService));
            ThrowIf.Argument.IsNull(groupNetBuilderService, nameof(groupNetBuilderService));
            ThrowIf.Argument.IsNull(cursor, nameof(cursor));
            ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

            _elCaseInstallerService = elCaseInstallerService;
            _elDbCaseInstallerService = elDbCaseInstallerService;
            _groupNetBuilderService = groupNetBuilderService;
            _dialogStack = dialogStack;
            _cursor = cursor;
            _netFactory = netFactory;
        }

        public void ShowSetter()
        {
            var net = LoadNet();
            ShowSetter(net);
        }

        public void ShowSetter(IAcadNet net)
        {
            var type = BuildTreeNet(net);

            using (var form = new ElCaseInstallerForm())
            {
                form.SetRoot(type);
                form.ShowDialogOnOwner(_dialogStack);
                // IsInstallCases is read after the modal dialog closes. The follow-up dialog opens
                // while this form is still inside its using block, so each install round nests one
                // more ShowSetter call.
                if (form.IsInstallCases)
                    InstallCases();
            }
        }

        private void InstallCases()
        {
            // Any failure is logged and swallowed. In that case the dialog is not reopened and
            // control returns to the form that is closing.
            try
            {
                IAcadNet net;
                using (_cursor.SetCursor(WaitCursor))
                {
                    // Case points must exist before the database cases are installed. The net
                    // returned by the database installer, not one from LoadNet, feeds the next
                    // dialog, so BuildNetGroups is not called on it here.
                    _elCaseInstallerService.SetCasePoints();
                    net = _elDbCaseInstallerService.InstallCases();
                }
                ShowSetter(net);
            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }

        private ElCaseNode BuildTreeNet(IAcadNet net)
        {
            // The root carries no shell. It only holds the localized types caption and image above
            // the feeder nodes.
            var root = new ElCaseNode(null)
            {
                Text = PlatformLocalizationDictionary.KTypes.Localize(),
                Image = ElectricaImages.Case
            };

            foreach (var item in GetShells(net))
            {
                var fider = new ElCaseNode(item);
                root.Children.Add(fider);
                // Each feeder node is attached to the root before its own subtree is built.
                fider.Build();
            }

            return root;
        }

        private static List<IFidersShell> GetShells(IAcadNet acadNet)
        {
            var result = new List<IFidersShell>();
            foreach (var node in acadNet.Nodes)
            {
                var shell = node as IFidersShell;
                // Only shells with IsDictate set become tree nodes. Other nodes are ignored.
                if (shell != null && shell.IsDictate)
                    result.Add(shell);
            }
            return result;
        }

        private IAcadNet LoadNet()
        {
            using (_cursor.SetCursor(WaitCursor))
            {
                var net = _netFactory.NewNet();
                // The net is loaded with Load(false), and the groups are then built on it before
                // it is returned to the dialog.
                net.Load(false);
                _groupNetBuilderService.BuildNetGroups(net);
                return net;
            }
        }

        public List<ElCaseRow> GetRowsFromNode(ElCaseNode node)
        {
            var result = new List<ElCaseRow>();
            var dbCases = node.Cases;
            // One row object is reused as a search key for every case and copied into a new row
            // only when no match exists. A case without a room gets the normal environment.
            var row = new ElCaseRow();
            foreach (var dbCase in dbCases)
            {
                // The case's data is refreshed from its outgoing cables before SplitCount and
                // MaxSection are copied into the key row.
                dbCase.SetDataFromOutCabels();
                var room = GetRoom(dbCase);
                if (room != null)
                {
                    var roomExt = room.GetExtension<ElRoomExtension>();
                    row.Enviroment = roomExt.EnvSurrounding;
                }
                else
                {
                    row.Enviroment = Prisarix.SCS.EnvSurroundingEnum.Normal;
                }
                row.SplitCount = dbCase.SplitCount;
                row.MaxSection = dbCase.MaxSection;
                row.DbId = dbCase.DbId;
                // If no row matches, a new row is made from the key's values, so cases with equal
                // keys all end up in the CaseList of the first row created for that key.
                var sameRow = GetSameRow(row, result);
                if (sameRow == null)
                {
                    sameRow = new ElCaseRow(row);
                    result.Add(sameRow);
                }
                sameRow.CaseList.Add(dbCase);
            }
            // Rows are ordered by RowComparer: environment, then split count, then maximum
            // section.
            result.InsertionSort(new RowComparer());
            return result;
        }

        private ElCaseRow GetSameRow(ElCaseRow paramRow, List<ElCaseRow> rows)
        {
            foreach (var row in rows)
            {
                // MaxSection is compared within an epsilon, and the other fields must match
                // exactly. For example, sections of 2.5 and 2.5000001 can share a row if the
                // epsilon allows it.
                if (paramRow.Enviroment == row.Enviroment &&
                    paramRow.SplitCount == row.SplitCount &&
                    paramRow.MaxSection.EqualsWithEpsilon(row.MaxSection) &&
                    paramRow.DbId == row.DbId)
                    return row;
            }
            return null;
        }

        private RoomContour GetRoom(ElDbCase dbCase)
        {
            var areaObject = dbCase.MainOwner as IAreaObject;
            // Cases whose main owner is not an area object get no room and fall back to the Normal
            // environment in GetRowsFromNode.
            return areaObject == null ? null : areaObject.GetContour<RoomContour>();
        }

        private sealed class RowComparer: IComparer<ElCaseRow>
        {
            int IComparer<ElCaseRow>.Compare(ElCaseRow x, ElCaseRow y)
            {
                // Null rows sort first. DbId is not compared, so two rows that differ only in DbId
                // compare as equal, and MaxSection here uses exact comparison without an epsilon.
                if (ReferenceEquals(x, y)) return 0;
                if (ReferenceEquals(y, null)) return 1;
                if (ReferenceEquals(x, null)) return -1;
                var result = ((int)x.Enviroment).CompareTo((int)y.Enviroment);
                if (result != 0) return result;
                result = x.SplitCount.CompareTo(y.SplitCount);
                if (result != 0) return result;
                result = x.MaxSection.CompareTo(y.MaxSection);
                return result;
            }
        }
    }
}
