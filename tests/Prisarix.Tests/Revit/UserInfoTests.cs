using System;
using System.IO;
using Moq;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.UserInfo;
using Xunit;

namespace Prisarix.Tests.Revit
{
    /// <summary>
    /// The user's details that the dropship add-in's feedback command fills in (UserInfoService, as
    /// RevitServices builds it over the application's data folder): saved as a file there and read back by the next
    /// session; a file that cannot be read gives empty details.
    /// </summary>
    public sealed class UserInfoTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-userinfo-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void The_users_email_is_kept_for_the_next_session_and_a_broken_file_gives_empty_details()
        {
            var application = new Mock<IApplicationInformation>();
            application.SetupGet(a => a.AppDataFolder).Returns(_folder);

            new UserInfoService(application.Object).SaveUserInfo(new UserInfo { Email = "user@example.org" });
            Assert.Equal("user@example.org", new UserInfoService(application.Object).LoadUserInfo().Email);

            File.WriteAllText(Path.Combine(_folder, "UserInfo.json"), "{ not json");
            Assert.Null(new UserInfoService(application.Object).LoadUserInfo().Email);
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }
    }
}
