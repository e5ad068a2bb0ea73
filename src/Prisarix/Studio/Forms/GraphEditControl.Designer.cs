using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Forms;

public partial class GraphEditControl
{
    /// <summary> 
    /// Обязательная переменная конструктора.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Освободить все используемые ресурсы.
    /// </summary>
    /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Код, автоматически созданный конструктором компонентов

    /// <summary> 
    /// Требуемый метод для поддержки конструктора — не изменяйте 
    /// содержимое этого метода с помощью редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
        this._splitContainer = new System.Windows.Forms.SplitContainer();
        this._dataGridObjects = new Prisarix.Studio.Forms.DataGridObjects();
        this._graphControl = new GraphControl();
        this._splitContainer.Panel1.SuspendLayout();
        this._splitContainer.Panel2.SuspendLayout();
        this._splitContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // _splitContainer
        // 
        this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this._splitContainer.Location = new System.Drawing.Point(0, 0);
        this._splitContainer.Name = "_splitContainer";
        // 
        // _splitContainer.Panel1
        // 
        this._splitContainer.Panel1.Controls.Add(this._dataGridObjects);
        // 
        // _splitContainer.Panel2
        // 
        this._splitContainer.Panel2.Controls.Add(this._graphControl);
        this._splitContainer.Size = new System.Drawing.Size(383, 341);
        this._splitContainer.SplitterDistance = 172;
        this._splitContainer.TabIndex = 0;
        // 
        // _dataGridObjects
        // 
        this._dataGridObjects.Dock = System.Windows.Forms.DockStyle.Fill;
        this._dataGridObjects.Location = new System.Drawing.Point(0, 0);
        this._dataGridObjects.Name = "_dataGridObjects";
        this._dataGridObjects.Size = new System.Drawing.Size(172, 341);
        this._dataGridObjects.TabIndex = 0;
        // 
        // _graphControl
        // 
        this._graphControl.AxesColor = System.Drawing.Color.Red;
        this._graphControl.BackColor = System.Drawing.Color.AliceBlue;
        this._graphControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this._graphControl.GraphColor = System.Drawing.Color.Green;
        this._graphControl.GraphStyle = Prisarix.Studio.Forms.GraphControl.GraphTypeRepresentation.Line;
        this._graphControl.Location = new System.Drawing.Point(0, 0);
        this._graphControl.Name = "_graphControl";
        this._graphControl.PointAxesCountX = 10;
        this._graphControl.PointAxesCountY = 10;
        this._graphControl.ShowPointsOnGraph = false;
        this._graphControl.Size = new System.Drawing.Size(207, 341);
        this._graphControl.TabIndex = 1;
        this._graphControl.TextColor = System.Drawing.Color.Blue;
        this._graphControl.TitleXAxis = LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.ПодписьКОсиX);
        this._graphControl.TitleYAxis = LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.ПодписьКОсиY);
        this._graphControl.xAxisType = Prisarix.Studio.Forms.GraphControl.GraphType.Normal;
        // 
        // GraphEditControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this._splitContainer);
        this.Name = "GraphEditControl";
        this.Size = new System.Drawing.Size(383, 341);
        this._splitContainer.Panel1.ResumeLayout(false);
        this._splitContainer.Panel2.ResumeLayout(false);
        this._splitContainer.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.SplitContainer _splitContainer;
    private DataGridObjects _dataGridObjects;
    private GraphControl _graphControl;
}
