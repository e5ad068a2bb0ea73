/*
 * Runs the modal wizard that lets a user set how cables are distributed by laying method on one
 * trace segment. ShowWizard loads reservation data first. It then reuses the current segment
 * remembered by the segment utility if that segment is still alive, and otherwise asks the user to
 * pick one. ShowWizardForm narrows the pick to a segment with a mounting system and records it as
 * current. It then reopens one form in a loop, saving the segment after each close and acting on
 * the user's button until Cancel.
 */
#nullable enable
using JetBrains.Annotations;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;
using Prisarix.Platform.FormExtension;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.Module.Grooming1;

/// <summary>
/// Сервис визарда распределения кабелей по способу прокладки
/// </summary>
[Component(Singletone = false)]
public sealed class ElGroomCableShowWizardService : IElGroomCableShowWizardService
{
    private readonly IDialogStack _dialogStack;
    private readonly Platform.PlatformIfaces.IMessageBox _messageBox;
    private readonly ITechTaskServiceR2 _techTaskServiceR2;
    private readonly IWireTraceSegmentUtils _wireTraceSegmentUtils;
    private readonly IWireTraceVolumesService _wireTraceVolumesService;
    private readonly IAcadNetFactory _netFactory;
    private readonly ITraceTargetSelector _traceTargetSelector;


    /// <param name="messageBox">Отображение сообщений</param>
    /// <param name="techTaskServiceR2">Сервис загрузки секций оборудования для мест заготовок путей под кабели</param>
    /// <param name="wireTraceSegmentUtils">Сервис распределения кабелей по способу прокладки</param>
    /// <param name="dialogStack">Стэк форм-диалогов</param>
    /// <param name="wireTraceVolumesService">Сервис заполнения томов путей для кабелей</param>
    /// <param name="netFactory">Фабрика генерации Acad-сети</param>
    /// <param name="traceTargetSelector">Сервис разрешения вертикального участка пути</param>
    public ElGroomCableShowWizardService(
        [NotNull] ITechTaskServiceR2 techTaskServiceR2,
        [NotNull] IDialogStack dialogStack,
        [NotNull] IWireTraceSegmentUtils wireTraceSegmentUtils,
        [NotNull] Platform.PlatformIfaces.IMessageBox messageBox,
        [NotNull] IWireTraceVolumesService wireTraceVolumesService,
        [NotNull] IAcadNetFactory netFactory,
        [NotNull] ITraceTargetSelector traceTargetSelector)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(wireTraceVolumesService);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        Guard.ThrowIf.Argument.IsNull(techTaskServiceR2);
        Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils);
        Guard.ThrowIf.Argument.IsNull(traceTargetSelector);
        _techTaskServiceR2 = techTaskServiceR2;
        _dialogStack = dialogStack;
        _wireTraceSegmentUtils = wireTraceSegmentUtils;
        _wireTraceVolumesService = wireTraceVolumesService;
        _netFactory = netFactory;
        _messageBox = messageBox;
        _traceTargetSelector = traceTargetSelector;
    }

    /// <summary>
    /// Отображение визарда распределения кабелей по способу прокладки
    /// </summary>
    public void ShowWizard()
    {
        // Reservation data is loaded on every run, before any segment is chosen.
        _techTaskServiceR2.LoadReservationData();
        var trace = GetCurrentTraceSegment();
        if (trace is null)
        {
            return;
        }

        ShowWizardForm(trace);
    }

    private IScsWireTraceSegment? GetCurrentTraceSegment()
    {
        // A fresh net is made on each call, and the segment is opened in it; the form later works
        // in the net of the resolved segment.
        var net = _netFactory.NewNet();
        // When no id is stored, or the stored object is no longer alive, the user picks a segment
        // on screen, and that pick can return null.
        if (!_wireTraceSegmentUtils.IsCurrentTrace)
        {
            return _wireTraceSegmentUtils.SelectCurrentTrace(net);
        }

        return _wireTraceSegmentUtils.GetCurrentTrace(net);
    }

    /// <summary>
    /// Отображение визарда распределения кабелей по способу прокладки
    /// </summary>
    /// <param name="trace">Текущий участок пути</param>
    public void ShowWizardForm(IScsWireTraceSegment? trace)
    {
        // A null segment, or one for which the selector finds no target with a mounting system,
        // ends the wizard without showing the form.
        if (trace is null ||
            !_traceTargetSelector.TrySelect(trace, static segment => segment.HasMountSystem, out var currentTrace))
        {
            return;
        }

        // Storing the resolved segment as current lets the copy buttons find it again through
        // GetCurrentTrace.
        _wireTraceSegmentUtils.SetCurrentTrace(currentTrace);
        var net = currentTrace.Net;
        using var form = new ElGroomCableForm(_messageBox, _wireTraceVolumesService, net)
        {
            ShowInTaskbar = true,
        };
        // The same form is shown again after every result other than Cancel, and it is disposed
        // only when the method returns.
        while (true)
        {
            //Ставлю установку данных контрола здесь, что-бы данные обновлялись при выборе
            //участка соседа.
            form.SetData(_wireTraceSegmentUtils);
            form.ShowDialogOnOwner(_dialogStack);
            // Saving happens after each close, Cancel included; currentTrace can be null here once
            // a NEXT pick returned nothing.
            currentTrace?.Save();
            if (form.FormResult == ElGroomCableForm.FormResultEnum.DIALOG_RESULT_CANCEL)
            {
                return;
            }

            if (form.FormResult == ElGroomCableForm.FormResultEnum.NEXT)
            {
                // Picks another segment and makes it current; an empty pick clears the stored id
                // and leaves currentTrace null.
                currentTrace = _wireTraceSegmentUtils.SelectCurrentTrace(net);
            }

            if (form.FormResult == ElGroomCableForm.FormResultEnum.SET_PROPERTIES_TO)
            {
                // Copies the current segment's settings into segments the user then picks on
                // screen.
                _wireTraceSegmentUtils.CopyDataToCurrentTrace(net);
            }

            if (form.FormResult == ElGroomCableForm.FormResultEnum.SET_PROPERTIES_FROM)
            {
                // Copies settings from one segment the user picks on screen into the current
                // segment.
                _wireTraceSegmentUtils.CopyDataFromCurrentTraceTo(net);
            }
        }
    }
}
