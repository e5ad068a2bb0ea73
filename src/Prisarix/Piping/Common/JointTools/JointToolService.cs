/*
 * Runs the joint tool over a joint model in two passes over the same items, then saves once. The
 * first pass calls LinkElementsToDb for each item, and the second resets gap segments on every
 * segment thread of the net and calls DoOrientation for each item. Items are picked anew by
 * GetSelectedItems in each pass: the model root if it is itself a joint item, otherwise all joint
 * items beneath it. Each pass shows a wait cursor during its loop and, when silentMode is false,
 * reports its summed count in a message box. ProcessModel fixes the order as binding, orientation,
 * then SaveMeModifiedObjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.JointTools.Orientation;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
///     Сервис для обработки элементов соединений
/// </summary>
[Component]
public sealed class JointToolService : IJointToolService {
    private readonly ICursor                                                _cursor;
    private readonly IMessageBox                                            _messageBox;
    private readonly IPipeJointOrientationService                           _jointOrientationService;
    private readonly IPipeJointBindService                                  _pipeJointBindService;
    public JointToolService(IPipeJointOrientationService jointOrientationService,
                            IPipeJointBindService        pipeJointBindService,
                            ICursor                      cursor,
                            IMessageBox                  messageBox) {
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
        Guard.ThrowIf.Argument.IsNull(pipeJointBindService, nameof(pipeJointBindService));
        Guard.ThrowIf.Argument.IsNull(jointOrientationService, nameof(jointOrientationService));

        _jointOrientationService = jointOrientationService;
        _pipeJointBindService = pipeJointBindService;
        _cursor = cursor;
        _messageBox = messageBox;
    }
    /// <summary>
    /// silentMode defaults to true, so callers see no message boxes unless they pass false;
    /// modified objects are saved only after both passes have finished.
    /// </summary>
    public void ProcessModel(IJointModel jointModel, Boolean silentMode = true) {
        Guard.ThrowIf.Argument.IsNull(jointModel, nameof(jointModel));
        InstallDb(jointModel, silentMode);
        OrientInSpaceModel(jointModel, silentMode);
        jointModel.Net.ModelObjects.SaveMeModifiedObjects();
    }
    private void InstallDb(IJointModel jointModel, Boolean silentMode) {
        // The count is the sum of the service's return values, not the number of items; for
        // example, three items returning 1, 0 and 2 report 3.
        Int32 count = 0;
        // Disposing the cursor handle at the end of the using block restores the cursor before any
        // message box appears.
        using (_cursor.SetCursor(Cursors.Wait)) {
            foreach (IPipeJointBaseItem? selectedItem in GetSelectedItems(jointModel.GetRoot())) {
                count += _pipeJointBindService.LinkElementsToDb(selectedItem);
            }
        }

        if (silentMode == false) {
            // The summed count fills the {0} placeholder of the localized text.
            String message = String.Format(PipingCommonLocalizationDictionary.ДанныеУстановленыДля_0_ОбъектовВПроекте.GetLocalizedString(), count);
            String header  = PipingCommonLocalizationDictionary.ПривязкаЭлементов.GetLocalizedString();
            _messageBox.Show(message, header, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
    private void OrientInSpaceModel(IJointModel jointModel, Boolean silentMode) {
        // Gaps are reset on every ISystemSegmentThread in the net, not only on threads of the
        // selected items, and before any orientation runs.
        ResetGaps(jointModel);
        Int32 count = 0;
        using (_cursor.SetCursor(Cursors.Wait)) {
            foreach (IPipeJointBaseItem? selectedItem in GetSelectedItems(jointModel.GetRoot())) {
                count += _jointOrientationService.DoOrientation(selectedItem);
            }
        }
        if (silentMode == false) {
            String message = String.Format(PipingCommonLocalizationDictionary.ПроизведенаАвтоориентацияДля_0_ОбъектовВПроекте.GetLocalizedString(),
                                           count);
            String header = PipingCommonLocalizationDictionary.Автоориентация.GetLocalizedString();
            _messageBox.Show(message, header, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
    private void ResetGaps(IJointModel jointModel) {
        foreach (ISystemSegmentThread systemSegmentThread in jointModel.Net.GetNodes<ISystemSegmentThread>()) {
            systemSegmentThread.ResetGapSegments();
        }
    }
    /// <summary>
    /// A root that is a joint item yields a list of just that item, so its children are not
    /// visited. Otherwise the whole subtree is searched; with no matches the list is empty and both
    /// passes report 0.
    /// </summary>
    private static IReadOnlyList<IPipeJointBaseItem> GetSelectedItems(IItemComposite selectedItem) {
        List<IPipeJointBaseItem>? fittingItems = new();
        if (selectedItem is IPipeJointBaseItem jointItem) {
            fittingItems.Add(jointItem);
        } else {
            fittingItems = selectedItem.GetChildrenRecursively<IPipeJointBaseItem>().ToList();
        }

        return fittingItems;
    }
}
