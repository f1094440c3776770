/*
 * Exercises the webhook endpoints end to end through an in-memory test server shared by all tests
 * in the class. Because xUnit builds a new class instance per test, every test gets a fresh
 * account and connection reference, so entries left in the shared singleton store do not collide.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;
using static System.Net.HttpStatusCode;

namespace LinkedIn.Webhook.Api.Tests
{
    public class WebhookControllerTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient _client;
        private readonly Guid _connectionReference = Guid.NewGuid();
        private readonly string _account;
        private readonly string _connection;

        public WebhookControllerTests( WebApplicationFactory<Program> factory )
        {
            _client = factory.CreateClient();
            _account = $"v1.0/api/Webhook/Account/{Guid.NewGuid()}";
            _connection = $"{_account}/Connection/{_connectionReference}";
        }

        [Fact]
        public async Task PostUsesTheConfiguredApplicationId()
        {
            await _client.PostAsJsonAsync( _account, new { connectionReference = _connectionReference } );
            // A body without applicationId is expected to be stored under "default-application",
            // readable without the query parameter.
            Assert.Contains( "default-application", await _client.GetStringAsync( _connection ) );
            // Expects NotFound because a different application id forms a different storage key.
            Assert.Equal( NotFound, ( await _client.GetAsync( _connection + "?applicationId=other" ) ).StatusCode );
        }

        [Fact]
        public async Task GetReturnsWhatPutStored()
        {
            await _client.PutAsJsonAsync( _account, new { applicationId = "app", connectionReference = _connectionReference } );
            Assert.Contains( _connectionReference.ToString(), await _client.GetStringAsync( _connection + "?applicationId=app" ) );
        }

        [Fact]
        public async Task DeleteRemovesTheRegistrationOnce()
        {
            await _client.PostAsJsonAsync( _account, new { connectionReference = _connectionReference } );
            Assert.Equal( OK, ( await _client.DeleteAsync( _connection ) ).StatusCode );
            // The second delete finds nothing, so the service answers NotFound.
            Assert.Equal( NotFound, ( await _client.DeleteAsync( _connection ) ).StatusCode );
        }

        [Fact]
        public async Task PostRefusesABodyThatDoesNotBind()
        {
            // "x" cannot bind to the Guid property, so the request is refused before anything is
            // stored.
            Assert.Equal( BadRequest, ( await _client.PostAsJsonAsync( _account, new { connectionReference = "x" } ) ).StatusCode );
        }
    }
}
