/*
 * A studio command, always enabled, that opens the feedback window of the feedback service it
 * receives at construction.
 */
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.Core.UI.Commands;

sealed public class SendFeedbackCommand : StudioCommand
{
    private readonly IFeedbackService _feedbackService;

    public SendFeedbackCommand(IMessageBox messageBox, IFeedbackService feedbackService)
        : base(messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(feedbackService, nameof(feedbackService));
        _feedbackService = feedbackService;
    }

    public override bool Enabled => true;

    public override void Do()
    {
        _feedbackService.ShowFeedbackWindow();
    }
}
