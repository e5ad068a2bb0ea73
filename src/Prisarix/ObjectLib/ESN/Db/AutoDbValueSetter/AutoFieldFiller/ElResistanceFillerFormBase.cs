using Prisarix.ObjectLib.ESN.Db.Localization;
using System;
using System.Windows.Forms;

using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.AutoDbValueSetter.AutoFieldFiller
{
    /// <summary>
    /// Dialog that asks which calculated values to fill: one check box per value, all checked at the
    /// start, so pressing OK alone fills them all. Laid out as <see cref="ElAutomatAutoFillerForm"/>.
    /// </summary>
    public abstract class ElResistanceFillerFormBase : Form
    {
        private readonly CheckBox[] _checkBoxes;

        protected ElResistanceFillerFormBase(string title, params string[] valueNames)
        {
            if (valueNames == null || valueNames.Length == 0)
                throw new ArgumentException("At least one value is needed.", nameof(valueNames));

            SuspendLayout();

            var groupBox = new GroupBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new System.Drawing.Point(3, 3),
                Name = "groupBox1",
                Size = new System.Drawing.Size(334, 30 + 23 * valueNames.Length),
                TabStop = false,
                Text = WireCommonLocalizationDictionary.ПараметрыAбсорции.GetLocalizedString()
            };

            _checkBoxes = new CheckBox[valueNames.Length];
            for (var i = 0; i < valueNames.Length; i++)
            {
                _checkBoxes[i] = new CheckBox
                {
                    AutoSize = true,
                    Checked = true,
                    Location = new System.Drawing.Point(9, 19 + 23 * i),
                    Name = "_" + valueNames[i],
                    TabIndex = 2 + i,
                    Text = valueNames[i],
                    UseVisualStyleBackColor = true
                };
                groupBox.Controls.Add(_checkBoxes[i]);
            }

            var buttonsTop = groupBox.Bottom + 6;
            var okButton = new Button
            {
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Location = new System.Drawing.Point(181, buttonsTop),
                Name = "_okBtn",
                Size = new System.Drawing.Size(75, 23),
                TabIndex = 0,
                Text = WireCommonLocalizationDictionary.Ок.GetLocalizedString(),
                UseVisualStyleBackColor = true,
                DialogResult = DialogResult.OK
            };
            var cancelButton = new Button
            {
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Location = new System.Drawing.Point(262, buttonsTop),
                Name = "_cancelBtn",
                Size = new System.Drawing.Size(75, 23),
                TabIndex = 1,
                Text = PlatformLocalizationDictionary.Отмена.Localize(),
                UseVisualStyleBackColor = true,
                DialogResult = DialogResult.Cancel
            };

            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(339, buttonsTop + 23 + 3);
            Controls.Add(groupBox);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
            ResumeLayout(false);
        }

        /// <summary>
        /// Whether the value at <paramref name="index"/> (in the order given to the constructor) is
        /// to be filled; read after the dialog closes, while the form is still undisposed.
        /// </summary>
        protected bool IsChecked(int index) => _checkBoxes[index].Checked;
    }

    /// <summary>
    /// Chooses whether to fill the knife switch's resistance; only R is offered.
    /// </summary>
    public sealed class ElKnifeAutoFillerForm : ElResistanceFillerFormBase
    {
        public ElKnifeAutoFillerForm()
            : base(ElsLocalizationDictionary.ПодстановкаЗначенийРубильник.GetLocalizedString(), "R")
        {
        }

        internal bool R => IsChecked(0);
    }

    /// <summary>
    /// Chooses which transformer values to fill: the zero-sequence resistance and reactance and the
    /// full impedance.
    /// </summary>
    public sealed class ElTransformerFillerForm : ElResistanceFillerFormBase
    {
        public ElTransformerFillerForm()
            : base(ElsLocalizationDictionary.ПодстановкаЗначенийТрансформатор.GetLocalizedString(), "R0", "X0", "Z")
        {
        }

        internal bool R0 => IsChecked(0);

        internal bool X0 => IsChecked(1);

        internal bool Z => IsChecked(2);
    }
}
