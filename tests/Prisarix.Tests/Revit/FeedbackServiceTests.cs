/*
 * An HttpListener on a free loopback port plays the service, and an environment variable points
 * the settings at it. Each expected call is preceded by Answer, which waits for one request on
 * another thread, replies with a SOAP envelope, and returns the request body. The test can then
 * check the XML that was sent as well as the value returned from the service's answer.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Prisarix.RBim.Feedback.Command;
using Prisarix.Tests.CdsServer;
using Prisarix.Utils.BugsService;
using Xunit;

namespace Prisarix.Tests.Revit
{
    /// <summary>
    /// The feedback and bug-report service of the Revit add-in, pointed by its setting at a service on loopback that
    /// answers as the SOAP service does.
    /// </summary>
    public sealed class FeedbackServiceTests
    {
        [Fact]
        public void Feedback_and_a_bug_are_posted_as_soap_with_the_user_text_escaped_and_the_service_answer_returned()
        {
            // HttpListener prefixes must end with a slash.
            string url = "http://127.0.0.1:" + CdsServerFixture.FreePort() + "/bugz/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The variable is set before the service is built or called, and it is cleared in
                // finally.
                Environment.SetEnvironmentVariable(BugsServiceSettings.UrlVariable, url + "Service.asmx");
                try
                {
                    var service = new RevitBugsAndFeedbackService();

                    // Answer starts before the call because AddFeedback blocks until it gets a
                    // response, and it must therefore be answered from another thread.
                    Task<string> feedback = Answer(listener, "<AddFeedbackResponse xmlns=\"http://microsoft.com/webservices/\"><AddFeedbackResult>true</AddFeedbackResult></AddFeedbackResponse>");
                    // The description contains <, > and &, which must reach the request escaped as
                    // XML entities.
                    Assert.True(service.AddFeedback("user@example.org", "walls <missing> & doors", "env"));
                    Assert.Contains("<Email>user@example.org</Email>", feedback.Result);
                    Assert.Contains("<description>walls &lt;missing&gt; &amp; doors</description>", feedback.Result);

                    Task<string> bug = Answer(listener, "<AddBugResponse xmlns=\"http://microsoft.com/webservices/\"><AddBugResult>false</AddBugResult></AddBugResponse>");
                    // The service answers false, and AddBug returns that false.
                    Assert.False(service.AddBug("crash", "trace", "env", "it fell"));
                    Assert.Contains("<comment>it fell</comment>", bug.Result);
                }
                finally
                {
                    // Clearing the variable keeps the loopback URL from reaching other tests.
                    Environment.SetEnvironmentVariable(BugsServiceSettings.UrlVariable, null);
                }
            }
        }

        // Takes one request, answers it with the SOAP body given, and gives the request's text.
        private static Task<string> Answer(HttpListener listener, string body) => Task.Run(() =>
        {
            // GetContext blocks until exactly one request arrives.
            var context = listener.GetContext();
            string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            // Closing the response sends it to the waiting client.
            context.Response.Close();
            return request;
        });
    }
}
