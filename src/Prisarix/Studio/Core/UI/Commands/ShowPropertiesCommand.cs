/*
 * A studio command that brings up the Properties bar (the name Upp registers itself under), shows
 * it if it is hidden, and points its grid at the studio's active item. If no such bar exists, it
 * does nothing.
 */
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.UI;

namespace Prisarix.Studio.Core.UI.Commands;

public sealed class ShowPropertiesCommand : StudioCommand, IControlCommand
{
    public ShowPropertiesCommand(IMessageBox messageBox) : base(messageBox)
    {
    }

    public ICommandControl Control {  get; set; }

    public override bool Enabled => true;

    public override void Do()
    {
        ICommandBar bar = Prisarix.Studio.Core.Studio.Instance.Bars[@"Properties"];
        if(bar != null)
        {
            if(!bar.Visible)
                bar.Show();
            Prisarix.Studio.Core.Studio.Instance.MainForm.Upp.Select(Prisarix.Studio.Core.Studio.Instance.ActiveItem);
        }
    }
}
