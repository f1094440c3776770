/*
 * Keeps webhook registrations in memory, keyed by application id, account id and connection
 * reference, and turns each result into a status code plus JSON body. Post reuses Put's storing
 * step, and every method ends in Respond, which maps a missing registration to NotFound.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using LinkedIn.BusinessObjects.Implementations;
using Newtonsoft.Json;
using SOLTETEC.LinkedIn.BusinessServices.Interfaces;

namespace SOLTETEC.LinkedIn.BusinessServices.Implementations
{
    public class WebhookApiService : IWebhookApiService
    {
        /// <summary>
        /// Concurrent because the singleton serves simultaneous requests; the tuple key makes one
        /// connection under two application ids two separate entries.
        /// </summary>
        private readonly ConcurrentDictionary<(string, string, Guid), WebhookRequest> _webhookRequests = new();

        public WebhookResponse Post( string accountId, WebhookRequest webhookRequest )
        {
            // Put's OK response is discarded so Post can answer Created; posting again overwrites
            // the earlier entry.
            Put( accountId, webhookRequest );
            return Respond( HttpStatusCode.Created, webhookRequest );
        }

        public WebhookResponse Put( string accountId, WebhookRequest webhookRequest )
        {
            _webhookRequests[ ( webhookRequest.ApplicationId, accountId, webhookRequest.ConnectionReference ) ] = webhookRequest;
            return Respond( HttpStatusCode.OK, webhookRequest );
        }

        public WebhookResponse Delete( string accountId, WebhookRequest webhookRequest )
        {
            // A missing key leaves removed null, so a second delete yields NotFound.
            _webhookRequests.TryRemove( ( webhookRequest.ApplicationId, accountId, webhookRequest.ConnectionReference ), out var removed );
            return Respond( HttpStatusCode.OK, removed );
        }

        public WebhookResponse Get( string applicationId, string accountId, Guid connectionReference )
        {
            return Respond( HttpStatusCode.OK, _webhookRequests.GetValueOrDefault( ( applicationId, accountId, connectionReference ) ) );
        }

        private static WebhookResponse Respond( HttpStatusCode statusCode, WebhookRequest webhookRequest )
        {
            return webhookRequest == null
                ? new WebhookResponse { StatusCode = HttpStatusCode.NotFound }
                : new WebhookResponse { StatusCode = statusCode, Content = JsonConvert.SerializeObject( webhookRequest ) };
        }
    }
}
