/*
 * Holds the email address that UserInfoService stores as JSON.
 */
namespace Prisarix.RBim.UserInfo
{
    public sealed class UserInfo
    {
        public string Email { get; set; }
    }
}
