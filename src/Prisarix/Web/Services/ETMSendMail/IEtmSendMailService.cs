namespace Prisarix.Web.Services.ETMSendMail
{
	/// <summary>
	/// Sends a specification file to the supplier's order service as a mail with the file attached.
	/// </summary>
	public interface IEtmSendMailService
	{
		/// <summary>
		/// Sends <paramref name="attachment"/> with the given subject and body to
		/// <paramref name="email"/>; false when the service did not accept it.
		/// </summary>
		bool SendToEtm(byte[] attachment, string subject, string body, string email);
	}
}
