/*
 * Contract for storing, replacing, removing and reading webhook registrations, each addressed by
 * application id, account id and connection reference.
 */
using System;
using LinkedIn.BusinessObjects.Implementations;

namespace SOLTETEC.LinkedIn.BusinessServices.Interfaces
{
    public interface IWebhookApiService
    {
        WebhookResponse Post( string accountId, WebhookRequest webhookRequest );
        WebhookResponse Put( string accountId, WebhookRequest webhookRequest );
        WebhookResponse Delete( string accountId, WebhookRequest webhookRequest );
        WebhookResponse Get( string applicationId, string accountId, Guid connectionReference );
    }
}
