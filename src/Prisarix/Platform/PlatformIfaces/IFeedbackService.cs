/*
 * Holds a feedback comment and e-mail, shows the feedback window, sends feedback, and exposes an
 * integer limit.
 */
namespace Prisarix.Platform.PlatformIfaces;

public interface IFeedbackService
{
	void ShowFeedbackWindow();

	void SendFeedback();

	string Comment
	{
		get;
		set;
	}

	string EMail
	{
		get;
		set;
	}

	int MaxFeedback
	{
		get;
	}
}
