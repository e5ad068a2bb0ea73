/*
 * Records each bridge exchange as one JSON line appended to a log in the project folder, holding
 * the time, the tool, its arguments and the outcome. IO and access failures while appending are
 * dropped. Serialization runs outside the try, so its exceptions reach the caller.
 */
using System;
using System.IO;
using System.Text;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Utils;
using Guard;
using Prisarix.CAE.AiBridge.Contract;
namespace Prisarix.ASU.AiBridge
{
    [Component]
    public sealed class BridgeJournal : IBridgeJournal
    {
        public const string FileName = "ai-bridge.log";
        public void Write(string projectFolder, BridgeRequest request, BridgeResponse response)
        {
            ThrowIf.Argument.IsNull(projectFolder);
            ThrowIf.Argument.IsNull(request);
            ThrowIf.Argument.IsNull(response);
            var line =  BridgeJson.Serialize(new
            {
                when = DateTimeOffset.Now,
                request.Tool,
                request.Args,
                response.Ok,
                response.Result,
                response.Error
            });
            try
            {
                // The file is created on the first write. A missing project folder raises
                // DirectoryNotFoundException, which is an IOException, so that write is silently
                // skipped.
                File.AppendAllText(
                    Path.Combine(projectFolder, FileName),
                    line + Environment.NewLine,
                    new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
            }
        }
    }
}
