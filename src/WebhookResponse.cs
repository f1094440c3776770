/*
 * Status plus serialized registration; Content stays null on NotFound.
 */
using System.Net;

namespace LinkedIn.BusinessObjects.Implementations
{
    public class WebhookResponse
    {
        public HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }
    }
}
