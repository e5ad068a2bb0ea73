/*
 * Shows a borderless topmost splash form and loads its picture from a file beside the assembly,
 * resizing the form to fit that picture. Each move or resize calls SetBackImage, which copies the
 * screen region under the form into its background image, so the background shows what lay beneath
 * it. The add-in list and its icon list are built by the designer but start hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static Prisarix.OS;
using Prisarix.Studio.Core;
using System.IO;
using Prisarix.Studio.Reflection;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace Prisarix.Studio.UI.Forms {
  /// <summary>
  /// A borderless topmost splash screen. Magenta is the transparency key, so pixels of that color
  /// show through.
  /// </summary>
  internal class Splash
    : Form
  {
    /// <summary>
    /// Refreshes the screen snapshot before the base handler raises LocationChanged.
    /// </summary>
    protected override void OnLocationChanged(EventArgs e) {
      SetBackImage();
      base.OnLocationChanged(e);
    }

    protected override void OnSizeChanged(EventArgs e) {
      SetBackImage();
      base.OnSizeChanged(e);
    }

    /// <summary>
    /// Copies the screen under the form into its background. Failures are swallowed and the form
    /// keeps its previous background.
    /// </summary>
    private void SetBackImage() {
      try {
        // A zero-sized client area makes the Bitmap constructor throw, and the catch below absorbs
        // that.
        Bitmap bitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
        Graphics graphics = Graphics.FromImage(bitmap);
        // With no border, Location is also the screen position of the client area's top-left
        // corner, so the copy lines up with what the form covers.
        graphics.CopyFromScreen(Location.X, Location.Y, 0, 0, bitmap.Size);
        Image backImage = Image.FromHbitmap(bitmap.GetHbitmap());
        BackgroundImage = backImage;
      } catch (Exception) {}
    }

    public Splash() {
      InitializeComponent();
      AllowTransparency = true;
      TopMost = true;
      try {
        string fileName;
        string path = Path.GetDirectoryName(typeof (Splash).Assembly.Location);
        // A Splash.tif next to the assembly takes priority, and Splash.png is the fallback. If
        // neither exists, the designer layout stays.
        fileName = PathCombiner.Combine(path, "Splash.tif");
        Image image = null;
        if (!File.Exists(fileName))
          fileName = PathCombiner.Combine(path, "Splash.png");
        if (File.Exists(fileName))
          image = Image.FromFile(fileName);
        if (image != null) {
          _pictureBox.Image = image;
          ClientSize = image.Size;
          // MaximumSize is assigned before Size, so the designer's 510x404 cap can't clamp a
          // larger picture.
          Size = MaximumSize = image.Size;
        }
      } catch (Exception ex) { System.Diagnostics.Trace.WriteLine(ex.ToString()); }
    }

    public void AddItem(IPlugIn addin) {}

    /// <summary>
    /// Disposing components also disposes the icon ImageList, because that list was created into
    /// this container.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer layout: a picture box docked to fill, over a hidden 50-pixel list docked at the
    /// bottom, in a 510x404 client area.
    /// </summary>
    private void InitializeComponent() {
      components = new Container();
      _addInIcons = new ImageList(components);
      _addInList = new ListView();
      _pictureBox = new PictureBox();
      ((ISupportInitialize) _pictureBox).BeginInit();
      SuspendLayout();
      _addInIcons.ColorDepth = ColorDepth.Depth32Bit;
      _addInIcons.ImageSize = new Size(32, 32);
      _addInIcons.TransparentColor = Color.Transparent;
      _addInList.BackColor = Color.White;
      _addInList.BorderStyle = BorderStyle.None;
      _addInList.Dock = DockStyle.Bottom;
      _addInList.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (204)));
      _addInList.HeaderStyle = ColumnHeaderStyle.None;
      _addInList.LabelWrap = false;
      _addInList.LargeImageList = _addInIcons;
      _addInList.Location = new Point(0, 354);
      _addInList.MultiSelect = false;
      _addInList.Name = "_addInList";
      _addInList.Scrollable = false;
      _addInList.ShowGroups = false;
      _addInList.Size = new Size(510, 50);
      _addInList.TabIndex = 0;
      _addInList.TabStop = false;
      _addInList.UseCompatibleStateImageBehavior = false;
      _addInList.Visible = false;
      _addInList.Enter += new EventHandler(_AddInList_Enter);
      _pictureBox.BackColor = Color.Transparent;
      _pictureBox.Dock = DockStyle.Fill;
      _pictureBox.Location = new Point(0, 0);
      _pictureBox.Name = "_pictureBox";
      _pictureBox.Size = new Size(510, 354);
      _pictureBox.TabIndex = 2;
      _pictureBox.TabStop = false;
      AutoScaleMode = AutoScaleMode.None;
      AutoValidate = AutoValidate.Disable;
      BackColor = Color.Magenta;
      BackgroundImageLayout = ImageLayout.None;
      ClientSize = new Size(510, 404);
      ControlBox = false;
      Controls.Add(_pictureBox);
      Controls.Add(_addInList);
      FormBorderStyle = FormBorderStyle.None;
      MaximizeBox = false;
      MaximumSize = new Size(510, 404);
      MinimizeBox = false;
      MinimumSize = new Size(510, 404);
      Name = "Splash";
      ShowIcon = false;
      ShowInTaskbar = false;
      SizeGripStyle = SizeGripStyle.Hide;
      StartPosition = FormStartPosition.CenterScreen;
      Text = "Studio Splash";
      TransparencyKey = Color.Magenta;
      ((ISupportInitialize) _pictureBox).EndInit();
      ResumeLayout(false);
    }

    #endregion

    private IContainer components;
    private ListView _addInList;
    private ImageList _addInIcons;
    /// <summary>
    /// Entering the list clears the active control, so the list never keeps focus.
    /// </summary>
    private void _AddInList_Enter(object sender, EventArgs e) { ActiveControl = null; }
    private PictureBox _pictureBox;
  }

}
