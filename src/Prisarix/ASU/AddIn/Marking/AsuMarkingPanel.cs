/*
 * Builds the marking panel, which always has a full-size mark-rows control bound to the markable
 * service. When profiles exist, it adds a top row with a label, a profile drop-down preset to the
 * first profile, and an apply button. Apply writes the chosen profile's masks through
 * IAsuMarkingMasks, then rebinds the rows control to the service.
 */
using System.Linq;
using System.Windows.Forms;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Marking;

/// <summary>
/// Вкладка маркировки в диалоге настроек проекта: маски категорий и выбор готового набора масок.
/// </summary>
public sealed class AsuMarkingPanel : UserControl
{
    private const int PickerWidth = 320;


    public AsuMarkingPanel(IAsuMarkingMasks masks, ICaeMarkableService markable)
    {
        Guard.ThrowIf.Argument.IsNull(masks, nameof(masks));
        Guard.ThrowIf.Argument.IsNull(markable, nameof(markable));

        var rows = new SCS.WcMarkPanel
        {
            Dock = DockStyle.Fill,
        };
        rows.SetManager(markable);
        Controls.Add(rows);

        var profiles = masks.Profiles();
        // With no profiles only the rows control is shown, with no picker or button.
        if (profiles.IsEmpty)
            return;

        var picker = new ComboBox
        {
            DropDownStyle = ComboBoxStyle.DropDownList,
            Width = PickerWidth,
            Anchor = AnchorStyles.Left,
        };
        // Items are the profile objects themselves; the box displays each one through ToString,
        // which returns its Name.
        picker.Items.AddRange(profiles.Cast<object>().ToArray());
        // Index 0 exists because the empty case returned above.
        picker.SelectedIndex = 0;

        var apply = new Button
        {
            Text = CaeProjectLocalizationDictionary.НанестиМаркировку.GetLocalizedString(),
            AutoSize = true,
            Anchor = AnchorStyles.Left,
        };
        apply.Click += (_, _) =>
        {
            // Covers the case where no item is selected.
            if (picker.SelectedItem is not MarkingProfile profile)
                return;

            masks.Apply(profile);

            // Показать примененные маски.
            rows.SetManager(markable);
        };

        // One row, three columns: label at 0, picker at 1, apply button at 2.
        var picking = new TableLayoutPanel
        {
            Dock = DockStyle.Top,
            AutoSize = true,
            ColumnCount = 3,
            RowCount = 1,
        };
        picking.Controls.Add(new Label
        {
            Text = AsuAddinLocalizationDictionary.Профиль_.GetLocalizedString(),
            AutoSize = true,
            Anchor = AnchorStyles.Left,
        }, 0, 0);
        picking.Controls.Add(picker, 1, 0);
        picking.Controls.Add(apply, 2, 0);

        Controls.Add(picking);
    }
}
