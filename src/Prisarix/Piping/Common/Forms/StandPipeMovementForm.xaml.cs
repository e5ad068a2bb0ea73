/*
 * A WPF dialog that moves standpipe data into the current floor from the floor below or above it,
 * through an injected standpipe movement service. Assigning FloorContour does the setup: it finds
 * or creates the current floor item, asks the service for the lower and upper floor items, picks a
 * default direction and works out the source floor. The move command is enabled only when a source
 * floor exists and transfer or combine is checked. Running it hands the checkbox states and
 * direction to the service and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Forms;

/// <summary>
/// Логика взаимодействия для StandPipeMovementForm.xaml
/// </summary>
public partial class StandPipeMovementForm
{
    readonly IStandPipeMovementService _standPipeMovementService;

    /// <summary>
    /// These accessors throw NullReferenceException as soon as the named XAML element is missing,
    /// so a null control never flows into later code.
    /// </summary>
    ComboBox FloorModeBox => _floorModeBox ?? throw new NullReferenceException();
    CheckBox IsCombine    => _isCombine    ?? throw new NullReferenceException();
    CheckBox IsTransfer   => _isTransfer   ?? throw new NullReferenceException();
    CheckBox IsCopy       => _isCopy       ?? throw new NullReferenceException();

    public StandPipeMovementForm()
    {
        InitializeComponent();
        _standPipeMovementService = CwPlatform.ResolveNotNull<IStandPipeMovementService>();
    }

    public TbFloorContour FloorContour
    {
        // Returns null until a contour has been assigned.
        get => FloorItem?.FloorContour;
        set
        {
            // Looks for an existing floor item of the contour's net whose contour equals the given
            // one, and keeps the first match. A null value throws here.
            foreach (var item in _standPipeMovementService.GetFloorItems(value.Net))
            {
                if (item.FloorContour == value)
                {
                    FloorItem = item;

                    break;
                }
            }

            // The contour is wrapped in a new item only when FloorItem is still null, so a
            // previously held item stays if nothing matched.
            FloorItem ??= new FloorItem(value);

            DownFloorItem = _standPipeMovementService.GetDownFloorItems(FloorContour);
            UpFloorItem   = _standPipeMovementService.GetUpFloorItems(FloorContour);

            // When only an upper floor exists, index 1 is selected so the source defaults to the
            // floor that exists. In every other case the current selection is kept.
            if (DownFloorItem == null && UpFloorItem != null)
            {
                FloorModeBox.SelectedIndex = 1;
            }

            // Called directly because setting SelectedIndex to the index it already has raises no
            // event, yet OrigFloorItem must be recomputed for the new floors.
            _floorModeBox_SelectionChanged(null, null);
        }
    }

    FloorItem FloorItem     { get; set; }
    FloorItem DownFloorItem { get; set; }
    FloorItem UpFloorItem   { get; set; }
    FloorItem OrigFloorItem { get; set; }

    void MoveStandPipes()
    {
        // Index 0 takes data from the lower floor and sends TransferMode.Up; index 1 takes data
        // from the upper floor and sends TransferMode.Down. An unchecked or indeterminate box
        // counts as false.
        var mode       = FloorModeBox.SelectedIndex == 0 ? TransferMode.Up : TransferMode.Down;
        var isCombine  = IsCombine.IsChecked  .GetValueOrDefault();
        var isTransfer = IsTransfer.IsChecked .GetValueOrDefault();
        var isCopy     = IsCopy.IsChecked     .GetValueOrDefault();

        _standPipeMovementService.MoveStandPipes(OrigFloorItem, FloorItem, isCombine, isTransfer, isCopy, mode);

        Close();
    }

    private void MoveCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        MoveStandPipes();
    }

    private void MoveCommand_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Copy alone does not enable the command; transfer or combine is needed.
        e.CanExecute = OrigFloorItem is not null &&
                       (IsTransfer.IsChecked.GetValueOrDefault() ||
                        IsCombine.IsChecked.GetValueOrDefault());
    }

    private void _floorModeBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        OrigFloorItem = FloorModeBox.SelectedIndex == 0 ? DownFloorItem : UpFloorItem;

        // Skips the text update when the text element does not exist yet.
        if (_text is not null)
        {
            if (OrigFloorItem is null)
            {
                _text.Text = FloorModeBox.SelectedIndex == 0
                                 ? PipingCommonLocalizationDictionary.ИнформацияОНижнемЭтажеОтсутствует.GetLocalizedString()
                                 : PipingCommonLocalizationDictionary.ИнформацияОВерхнемЭтажеОтсутствует.GetLocalizedString();
            }
            else
            {
                _text.Text = string.Format(PipingCommonLocalizationDictionary.ИнформацияОСтоякахБудетВзятаИз_0_.GetLocalizedString(), OrigFloorItem.FloorContour.ContourName);
            }
        }
    }
}
