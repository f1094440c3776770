/*
 * Hosts controllers with Newtonsoft JSON and API versioning, and registers one shared webhook
 * service instance for the application's whole lifetime.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SOLTETEC.LinkedIn.BusinessServices.Implementations;
using SOLTETEC.LinkedIn.BusinessServices.Interfaces;

var builder = WebApplication.CreateBuilder( args );
builder.Services.AddControllers().AddNewtonsoftJson();
builder.Services.AddApiVersioning();
builder.Services.AddSingleton<IWebhookApiService, WebhookApiService>();

var app = builder.Build();
app.MapControllers();
app.Run();
