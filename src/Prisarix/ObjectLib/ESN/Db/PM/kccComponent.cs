using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Prisarix.ObjectLib.ESN.Db.PM;

/// <summary>
/// Класс представляет собой пользовательский элемент управления WindowsForms,
/// который предназначен для отображения кривой светораспределения
/// на изображении в форме.
/// </summary>
public class KccComponent : UserControl
{
    /// <summary>
    /// Конструктор <see cref="KccComponent"/>
    /// </summary>
    public KccComponent()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Устанавливает данные кривой через переменную, реализующую интерфейс <see cref="IKccResult"/>
    /// </summary>
    public void SetData(IKccResult data)
    {
        // Each call replaces the image with a new 520×533 bitmap. StretchImage scales it to the
        // control, so proportions follow the control's size. Null data shows a blank canvas.
        var kccBuilder = new KccBuilder();
        _pictureBox.Image = kccBuilder.GenerateKcc(data);
    }

    /// <summary>
    /// Конструктор возвращающего объекта <see cref="KccComponent"/>,
    /// </summary>
    /// <param name="container">Контейнер создания объекта.</param>
    public KccComponent(IContainer container)
    {
        // The container takes ownership, and disposing the container disposes this control.
        container.Add(this);
        InitializeComponent();
    }

    #region Component Designer generated code
    /// <summary>
    /// Освобождает ресурсы, используемые компонентом.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components is not null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        _pictureBox = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(_pictureBox)).BeginInit();
        SuspendLayout();
        // 
        // _pictureBox
        // 
        _pictureBox.Dock = DockStyle.Fill;
        _pictureBox.Location = new Point(0, 0);
        _pictureBox.Name = "_pictureBox";
        _pictureBox.Size = new Size(150, 150);
        _pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
        _pictureBox.TabIndex = 0;
        _pictureBox.TabStop = false;
        // 
        // KccComponent
        // 
        Controls.Add(_pictureBox);
        Name = "KccComponent";
        ((System.ComponentModel.ISupportInitialize)(_pictureBox)).EndInit();
        ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox _pictureBox;
    #endregion
}
