/*
 * Wraps HTTP calls to two services with RestSharp. Authenticate posts a login and password to the
 * IMS URL and stores the returned access token in imsToken. Every project and file method then
 * sends that token as the Authorization header to the orchestrator URL, so a token and both URLs
 * must be in place before those calls. All calls except GetFileDataFromProject go through Execute,
 * which builds a new client per request and turns a RestSharp error exception into an
 * ApplicationException. SpimFile carries file content as a string, with static helpers that
 * convert streams to and from base64; RawSpimFile holds downloaded bytes as a stream.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RestSharp;

namespace JaldeMex.EAP.EstorageConnector
{
    public sealed class EstorageConnector
    {
        /// <summary>
        /// Base address for every project and file request; it stays null when the token-only
        /// constructor is used.
        /// </summary>
        public string _plmOrchestratorURL { get; set; }
        /// <summary>
        /// Base address used only by Authenticate.
        /// </summary>
        public string _imsUrl { get; set; }
        /// <summary>
        /// Sent verbatim as the Authorization header value, with no scheme prefix added; it is set
        /// by Authenticate or by the token constructor.
        /// </summary>
        public string imsToken = "";

        /// <summary>
        /// With POST, RestSharp sends the plain username and password parameters as form fields in
        /// the body, matching the urlencoded content type, while grant_type goes on the query
        /// string.
        /// </summary>
        public string Authenticate(string login, string password)
        {
            var request = new RestRequest();
            request.RequestFormat = DataFormat.Json;
            request.Method = Method.POST;
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddQueryParameter("grant_type", "password");
            request.AddParameter("username", login);
            request.AddParameter("password", password);

            // Execute throws before the assignment on a transport or deserialization error, so
            // imsToken keeps its previous value then. A reply without access_token sets imsToken
            // to null and also returns null.
            imsToken = Execute<IMSAuthentication>(request, _imsUrl).access_token;
            return imsToken;
        }

        /// <summary>
        /// Authenticate must run after this constructor before the other calls, so that they carry
        /// a token.
        /// </summary>
        public EstorageConnector(string plmOrchestratorURL, string imsUrl)
        {
            _plmOrchestratorURL = plmOrchestratorURL;
            _imsUrl = imsUrl;
        }

        /// <summary>
        /// Reuses an existing token instead of authenticating. Both URLs stay null, so they must be
        /// assigned through the properties before any request, because new Uri(null) throws.
        /// </summary>
        public EstorageConnector(string token)
        {
            imsToken = token;
        }

        /// <summary>
        /// GET on projects; RootElement names the element the deserializer reads the list from.
        /// </summary>
        public List<Project> GetProjectsForUser()
        {
            var request = new RestRequest();
            request.Resource = "projects";
            request.RootElement = "Project";
            request.AddHeader("Authorization", imsToken);
            

            return Execute<List<Project>>(request, _plmOrchestratorURL);
        }

        /// <summary>
        /// POST to projects/{projectId}/encodedfile: the projectId segment is filled from the
        /// argument and the SpimFile is serialized as the JSON body. The deserialized reply is
        /// discarded, so only transport or deserialization errors surface, as ApplicationException
        /// from Execute.
        /// </summary>
        public void AddFileToProject(SpimFile file, string projectId)
        {
            var request = new RestRequest(Method.POST);
            request.AddHeader("Authorization", imsToken);
            request.Resource = "projects/{projectId}/encodedfile";
            request.RootElement = "File";
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("projectId", projectId, ParameterType.UrlSegment);
            request.AddBody(file);

            Execute<SpimFile>(request, _plmOrchestratorURL);
        }
        /// <summary>
        /// Same request as AddFileToProject except that it uses PUT.
        /// </summary>
        public void SaveFileToProject(SpimFile file, string projectId)
        {
            var request = new RestRequest(Method.PUT);
            request.AddHeader("Authorization", imsToken);
            request.Resource = "projects/{projectId}/encodedfile";
            request.RootElement = "File";
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("projectId", projectId, ParameterType.UrlSegment);
            request.AddBody(file);

            Execute<SpimFile>(request, _plmOrchestratorURL);
        }
        /// <summary>
        /// Does not go through Execute: it reads the raw response bytes without deserializing them
        /// and uses the response as it comes. The bytes are wrapped in a MemoryStream at position
        /// 0, so the caller can read them directly, for example with ReadToBase64String.
        /// </summary>
        public RawSpimFile GetFileDataFromProject(string fileId)
        {
            var request = new RestRequest(Method.GET) { RequestFormat = DataFormat.Json };
            request.AddHeader("Authorization", imsToken);
            request.Resource = "files/{fileId}/content";
            request.RootElement = "File";
            request.AddParameter("fileId", fileId, ParameterType.UrlSegment);
            var client = new RestClient()
            {
                BaseUrl = new System.Uri(_plmOrchestratorURL)
            };
            var response = client.Execute(request);
            var memStream = new MemoryStream(response.RawBytes);
            memStream.Position = 0;
            RawSpimFile rawSpimFile = new RawSpimFile();
            rawSpimFile.fileData = memStream;

            return rawSpimFile;
        }

        /// <summary>
        /// GET on the project itself; the file list is read from its files element.
        /// </summary>
        public List<SpimFile> GetFileListFromProject(string projectID)
        {
            var request = new RestRequest();
            request.AddHeader("Authorization", imsToken);
            request.Resource = "projects/{projectId}";
            request.RootElement = "files";
            request.AddParameter("projectId", projectID, ParameterType.UrlSegment);

            return Execute<List<SpimFile>>(request, _plmOrchestratorURL);
        }

        /// <summary>
        /// Posts the project as JSON and returns the project deserialized from the reply.
        /// </summary>
        public Project CreateProject(Project project)
        {
            var request = new RestRequest(Method.POST) { RequestFormat = DataFormat.Json };
            request.Resource = "projects";
            request.AddHeader("Authorization", imsToken);
            request.AddBody(project);
            request.RootElement = "project";

            return Execute<Project>(request, _plmOrchestratorURL);
        }
        /// <summary>
        /// DELETE on files/{fileId}; the reply is parsed as a SpimFile and discarded.
        /// </summary>
        public void DeleteFile(string fileId)
        {
            var request = new RestRequest(Method.DELETE) { RequestFormat = DataFormat.Json };

            request.AddHeader("Authorization", imsToken);
            request.Resource = "files/{fileId}";
            request.RootElement = "File";
            request.AddParameter("fileId", fileId, ParameterType.UrlSegment);


            Execute<SpimFile>(request, _plmOrchestratorURL);
        }
        /// <summary>
        /// DELETE on projects/{projectId}; as in DeleteFile, the parsed reply is discarded.
        /// </summary>
        public void DeleteProject(string projectId)
        {
            var request = new RestRequest(Method.DELETE) { RequestFormat = DataFormat.Json };

            request.AddHeader("Authorization", imsToken);
            request.Resource = "projects/{projectId}";
            request.RootElement = "project";
            request.AddParameter("projectId", projectId, ParameterType.UrlSegment);


            Execute<SpimFile>(request, _plmOrchestratorURL);
        }

        /// <summary>
        /// Each call creates a new client with baseUrl as its base, so every Resource path is
        /// relative to it. Only ErrorException is checked, so the status code is not examined here
        /// and whatever Data deserialized is returned. RestSharp's typed Execute requires T to have
        /// a parameterless constructor.
        /// </summary>
        public T Execute<T>(RestRequest request, string baseUrl) where T : new()
        {
            var client = new RestClient()
            {
                BaseUrl = new System.Uri(baseUrl)
            };

            var response = client.Execute<T>(request);
            if (response.ErrorException != null)
            {
                throw new ApplicationException("Error retrieving response.  Check inner details for more info.", response.ErrorException);
            }
            return response.Data;
        }
    }

    /// <summary>
    /// Maps only the token field of the authentication reply.
    /// </summary>
    public class IMSAuthentication
    {
        public string access_token { get; set; }
    }

    public class Project
    {
        public string id { get;  set; }
        public string ownerId { get;  set; }
        public string title { get;  set; }
        public string description { get;  set; }

    }

    public class SpimFile
    {
        public string fileName { get; set; }
        public string mimeType { get; set; }
        public string encodedData { get; set; }
        public string description { get; set; }
        public string id { get; set; }

        /// <summary>
        /// Copies input from its current position in 16384-byte chunks until Read returns 0, then
        /// encodes all the bytes at once; for example, three bytes give a four-character string.
        /// The input is neither rewound nor closed.
        /// </summary>
        public static string ReadToBase64String(System.IO.Stream input)
        {
            var buffer = new Byte[16384];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Decodes into a new MemoryStream at position 0; a string that is not valid base64 throws
        /// FormatException.
        /// </summary>
        public static Stream ConvertFromBase64String(string input)
        {
            return new System.IO.MemoryStream(Convert.FromBase64String(input));
        }
    }
    public class RawSpimFile
    {
        public Stream fileData { get; set; }

        /// <summary>
        /// Performs the same chunked copy and encoding as the SpimFile helper of the same name.
        /// </summary>
        public static string ReadToBase64String(System.IO.Stream input)
        {
            var buffer = new Byte[16384];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static Stream ConvertFromBase64String(string input)
        {
            return new System.IO.MemoryStream(Convert.FromBase64String(input));
        }
    }
}
