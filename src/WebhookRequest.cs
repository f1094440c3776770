/*
 * Registration body whose two properties join the account id as storage key.
 */
using System;

namespace LinkedIn.BusinessObjects.Implementations
{
    public class WebhookRequest
    {
        public string ApplicationId { get; set; }

        public Guid ConnectionReference { get; set; }
    }
}
