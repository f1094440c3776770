/*
 * An ASP.NET Core controller that creates, updates, deletes and reads webhook registrations for an
 * account by forwarding each request to an injected webhook service. Every action uses the
 * configured "ApplicationId" when the caller gives none or only whitespace. It then relays the
 * service response's status code and content to the client. Post and Put first run ValidateInput
 * on the body and return ValidationResult if it fails. Delete and Get take their inputs from route
 * and query values instead of a body.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LinkedIn.BusinessObjects.Implementations;
using SOLTETEC.LinkedIn.BusinessServices.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;

namespace LinkedIn.Webhook.Api.Controllers
{
    [ApiVersion( "1.0" )]
    [Route( "v{version:apiVersion}/api/[controller]/" )]
    public class WebhookController : Valribex.Api.Framework.Controller.BaseController
    {
        private readonly IWebhookApiService _webhookApiService;
        private readonly IConfiguration _configuration;

        public WebhookController( IWebhookApiService webhookApiService, IConfiguration configuration )
        {
            _webhookApiService = webhookApiService;
            _configuration = configuration;
        }


        [HttpPost( "Account/{accountId}", Name = "PostWebHook" )]
        public IActionResult Post(
            [FromRoute, Required] string accountId,
            [FromBody, Required] WebhookRequest webhookRequest )
        {
            if ( !ValidateInput( webhookRequest ) )
            {
                return ValidationResult;
            }

            if ( string.IsNullOrWhiteSpace( webhookRequest.ApplicationId ) )
            {
                // The fallback overwrites the incoming body object, so the service receives the
                // configured value in place of a blank one.
                webhookRequest.ApplicationId = _configuration.GetValue<string>( "ApplicationId" );
            }

            var response = _webhookApiService.Post( accountId, webhookRequest );

            // The service's status code is cast to int and returned as is, so service errors reach
            // the caller with their own codes.
            return StatusCode( (int) response.StatusCode, response.Content );
        }


        [HttpPut( "Account/{accountId}", Name = "PutWebHook" )]
        public IActionResult Put(
            [FromRoute, Required] string accountId,
            [FromBody, Required] WebhookRequest webhookRequest )
        {
            if ( !ValidateInput( webhookRequest ) )
            {
                return ValidationResult;
            }

            if ( string.IsNullOrWhiteSpace( webhookRequest.ApplicationId ) )
            {
                // This is the same fallback as in Post, and it runs only after validation has
                // passed.
                webhookRequest.ApplicationId = _configuration.GetValue<string>( "ApplicationId" );
            }

            var response = _webhookApiService.Put( accountId, webhookRequest );

            return StatusCode( (int) response.StatusCode, response.Content );
        }


        [HttpDelete( "Account/{accountId}/Connection/{connectionReference}", Name = "DeleteWebHook" )]
        public IActionResult Delete(
            [FromRoute, Required] string accountId,
            [FromRoute, Required] Guid connectionReference,
            [FromQuery] string applicationId )
        {
            if ( string.IsNullOrWhiteSpace( applicationId ) )
            {
                applicationId = _configuration.GetValue<string>( "ApplicationId" );
            }

            // Only ApplicationId and ConnectionReference are set here; every other request field
            // keeps its default.
            var webhookRequest = new WebhookRequest
            {
                ApplicationId = applicationId,
                ConnectionReference = connectionReference
            };

            var response = _webhookApiService.Delete( accountId, webhookRequest );

            return StatusCode( (int) response.StatusCode, response.Content );
        }


        [HttpGet( "Account/{accountId}/Connection/{connectionReference}", Name = "GetWebHook" )]
        public IActionResult Get(
            [FromRoute, Required] string accountId,
            [FromRoute, Required] Guid connectionReference,
            [FromQuery] string applicationId )
        {
            if ( string.IsNullOrWhiteSpace( applicationId ) )
            {
                applicationId = _configuration.GetValue<string>( "ApplicationId" );
            }

            var response = _webhookApiService.Get( applicationId, accountId, connectionReference );

            // Content that starts with '{' is parsed into a JObject so it is returned as a JSON
            // object, for example {"a":1}. Null content or any other text passes through
            // unchanged, and malformed text that starts with '{' makes JObject.Parse throw.
            return StatusCode( (int) response.StatusCode, response.Content?.StartsWith( '{' ) == true ? JObject.Parse( response.Content ) : response.Content );
        }

    }
}
