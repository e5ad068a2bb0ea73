/*
 * A component command that toggles the bar whose title matches the caption of its attached
 * control, hiding a visible bar and showing a hidden one.
 */
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.UI;
using Prisarix.Utils;
using Prisarix.Platform.Platform;
using System.Linq;

namespace Prisarix.Studio.Core.UI.Commands;

[Component]
public sealed class ShowBarCommand : StudioCommand, IShowBarCommand
{
    public ShowBarCommand(IMessageBox messageBox) : base(messageBox)
    {
    }

    public ICommandControl? Control { private get; set; }

    public override bool Enabled => true;

    public override void Do()
    {
        // Control must be set before Do runs. Ampersands are removed, so a caption &Output matches
        // a bar titled Output, and every bar with that title is toggled.
        string name = Control!.Text.Replace(@"&",string.Empty);
        foreach(ICommandBar bar in Prisarix.Studio.Core.Studio.Instance.Bars)
        {
            if(bar == null || bar.Text != name)
                continue;
            if(bar.Visible)
                bar.Hide();
            else
                bar.Show();
        }
    }
}
