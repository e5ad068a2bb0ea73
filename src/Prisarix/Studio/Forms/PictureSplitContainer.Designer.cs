using System.Windows.Forms.Integration;
using System.Windows.Media;

namespace Prisarix.Studio.Forms
{
    public class PictureSplitContainer : System.Windows.Forms.SplitContainer
    {
        private readonly System.Windows.Controls.Image _pictureImage;

        public PictureSplitContainer()
        {
            var pictureHost = new ElementHost();
            _pictureImage = new System.Windows.Controls.Image();

            pictureHost.Child = _pictureImage;

            Panel2.SuspendLayout();
            SuspendLayout();
            // 
            // _pictureBox
            // 
            Panel2.Controls.Add(pictureHost);
            pictureHost.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureHost.Location = new System.Drawing.Point(0, 0);
            pictureHost.Name = "_pictureBox";
            pictureHost.Size = new System.Drawing.Size(300, 189);
            Panel2Collapsed = true;
            Panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        public void SetImage(ImageSource image)
        {
            Panel2Collapsed = true;

            if (image is null)
                return;

            Panel2Collapsed = false;

            _pictureImage.Source = image;
            _pictureImage.ToolTip = new System.Windows.Controls.Image { Source = image };
        }
    }
}
