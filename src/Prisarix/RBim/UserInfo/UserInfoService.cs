/*
 * Stores one UserInfo record as a JSON file named UserInfo.json in the application's data folder.
 * The constructor makes sure the folder exists and fixes the file path. LoadUserInfo reads the
 * record back and returns an empty UserInfo when the file is missing or cannot be read.
 * SaveUserInfo deletes any existing file and writes the record again.
 */
namespace Prisarix.RBim.UserInfo
{
    using System;
    using System.IO;
    using Prisarix.RBim.RPlatform.Application;
    using Newtonsoft.Json;

    public interface IUserInfoService : IRevitService
    {
        UserInfo LoadUserInfo();

        void SaveUserInfo(UserInfo userInfo);
    }

    public sealed class UserInfoService : IUserInfoService
    {
        /// <summary>
        /// Built once in the constructor from AppDataFolder; both LoadUserInfo and SaveUserInfo
        /// read and write this path.
        /// </summary>
        private readonly string _userInfoFilePath;

        public UserInfoService(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

            // Does nothing when the folder already exists; it gives File.CreateText in
            // SaveUserInfo a directory to write into.
            Directory.CreateDirectory(applicationInformation.AppDataFolder);

            _userInfoFilePath = Path.Combine(
                applicationInformation.AppDataFolder,
                "UserInfo.json");
        }

        public UserInfo LoadUserInfo()
        {
            if (!File.Exists(_userInfoFilePath))
            {
                return new UserInfo();
            }

            try
            {
                using (var streamReader = File.OpenText(_userInfoFilePath))
                {
                    var jsonSerializer = new JsonSerializer();
                    // Reads the whole file as one UserInfo; a read or parse error falls through to
                    // the catch below.
                    return (UserInfo)jsonSerializer.Deserialize(
                        streamReader,
                        typeof(UserInfo));
                }
            }
            catch
            {
                return new UserInfo();
            }
        }

        public void SaveUserInfo(UserInfo userInfo)
        {
            try
            {
                if (File.Exists(_userInfoFilePath))
                {
                    File.Delete(_userInfoFilePath);
                }

                using (var streamWriter = File.CreateText(_userInfoFilePath))
                {
                    var jsonSerializer = new JsonSerializer();
                    jsonSerializer.Serialize(
                        streamWriter,
                        userInfo);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
