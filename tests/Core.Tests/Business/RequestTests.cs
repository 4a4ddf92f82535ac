/*
 * Checks that Process returns the response FillResponse filled, with Ok true, and turns an
 * exception thrown inside FillResponse into a response with Ok false and the exception's message
 * as Msg.
 */
using System;
using Core.Business.Services;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// An API request wrapped by Request.Process.
    /// </summary>
    public class RequestTests
    {
        public class EchoResponse : Response
        {
            public string Echo { get; set; }
        }

        public class EchoRequest : Request<EchoResponse>
        {
            public string Text { get; set; }

            protected override void FillResponse(EchoResponse response)
            {
                response.Echo = Text.ToUpperInvariant();
                // The throw comes after Echo is set, so Process must report failure even for a
                // partly filled response.
                if (Text == "bad")
                {
                    throw new InvalidOperationException("Text must not be bad");
                }
            }
        }

        [Fact]
        public void Process_ReturnsTheFilledResponse_OrOkFalseWithTheMessageOfAnyException()
        {
            var ok = new EchoRequest { Text = "hi" }.Process();
            Assert.True(ok.Ok);
            Assert.Null(ok.Msg);
            Assert.Equal("HI", ok.Echo);

            var failed = new EchoRequest { Text = "bad" }.Process();
            Assert.False(failed.Ok);
            Assert.Equal("Text must not be bad", failed.Msg);
        }
    }
}
