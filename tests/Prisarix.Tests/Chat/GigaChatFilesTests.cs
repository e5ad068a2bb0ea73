/*
 * Checks that an upload still in flight when the API key changes keeps its own key. A fake HTTP
 * handler answers token requests and numbers each upload in arrival order. It holds the first
 * upload open until the test releases it, so the key switches during that upload. A later upload
 * of the same image under the new key must then go up again rather than reuse the first id.
 */
using System;
using System.Collections.Immutable;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Models.GigaChat;
using Xunit;

namespace Prisarix.Tests.Chat
{
    /// <summary>
    /// GigaChat's file uploads, which the clients of one connection share: a file id is reused only with the key it was
    /// uploaded with.
    /// </summary>
    public sealed class GigaChatFilesTests
    {
        [Fact]
        public async Task An_upload_that_outlives_a_change_of_key_is_not_reused_with_the_new_key()
        {
            var keys = new Keys { Key = "first-key" };
            var provider = new Provider();
            using var connection = new GigaChatConnection(provider, new Uri("https://giga.test/api/v1"), new Uri("https://auth.test/oauth"),
                "gigachat", keys, new SystemClock(), TimeSpan.Zero, 0);
            var images = new ImagePreparation(new NoCodec(), new AttachmentOptions(ImmutableArray<string>.Empty, 1, 1, ImmutableArray<string>.Empty, 1, 1, 1, 1, 1, 1, 1));

            // Not awaited yet: this upload stays blocked in the handler until FirstUploadMayEnd is
            // set.
            var first = connection.Files.UploadAsync(Png(1), images, CancellationToken.None);
            // Waiting here makes sure the handler holds the first upload before the key changes.
            await provider.FirstUploadArrived.Task;
            keys.Key = "second-key";
            // A different image under the second key is the second request to reach the handler,
            // so it gets file2 and finishes while the first still waits.
            Assert.Equal("file2", await connection.Files.UploadAsync(Png(2), images, CancellationToken.None));
            provider.FirstUploadMayEnd.SetResult(true);
            // The first upload ends with the number it took on arrival, file1, even though it
            // finishes after file2.
            Assert.Equal("file1", await first);

            // the first image went up with the first key: with the second key it goes up again
            Assert.Equal("file3", await connection.Files.UploadAsync(Png(1), images, CancellationToken.None));
        }

        private static ChatImage Png(byte content) => new ChatImage("image/png", ImmutableArray.Create(content), 1, 1, ImmutableArray<byte>.Empty);

        private sealed class Keys : IApiKeySource
        {
            /// <summary>
            /// Settable so the test can switch keys mid-upload; GetKey ignores the provider id and
            /// returns whatever is current.
            /// </summary>
            public string Key { get; set; }

            public string GetKey(string providerId) => Key;
        }

        private sealed class NoCodec : IImageCodec
        {
            public IDecodedImage Decode(ImmutableArray<byte> source) => throw new NotSupportedException();
        }

        /// <summary>Signs every key in; holds the first upload until the test lets it end.</summary>
        private sealed class Provider : HttpMessageHandler
        {
            private int _uploads;

            public TaskCompletionSource<bool> FirstUploadArrived { get; } = new TaskCompletionSource<bool>();

            public TaskCompletionSource<bool> FirstUploadMayEnd { get; } = new TaskCompletionSource<bool>();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Token requests return before the counter, so signing in never takes an upload
                // number.
                if (request.RequestUri.Host == "auth.test")
                    return Json("{\"access_token\":\"token\",\"expires_at\":4102444800}");

                // Interlocked keeps the numbering exact when uploads overlap, giving the ids
                // file1, file2 and file3 in arrival order.
                int upload = Interlocked.Increment(ref _uploads);
                if (upload == 1)
                {
                    FirstUploadArrived.SetResult(true);
                    // Only the first upload waits here; later ones answer at once.
                    await FirstUploadMayEnd.Task;
                }

                return Json("{\"id\":\"file" + upload + "\"}");
            }

            private static HttpResponseMessage Json(string body) => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body) };
        }
    }
}
