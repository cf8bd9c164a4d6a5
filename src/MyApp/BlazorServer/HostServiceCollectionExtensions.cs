/*
 * Wires the host: a SQLite context factory used both by the request handlers' wrapper factory and
 * by the key service, a session read from configuration, per-circuit toasts, localization, MediatR
 * handlers and a stub sign-in scheme. InitDatabaseAsync then creates and seeds the database on the
 * run that first makes it.
 */
using System.Text.Json;
using Dotnetsvcs.DbCtx;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Application.Infrastructure.Services;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Data;
using MyApp.ComandesCompra.StdGridPlugin.Controllers;
using MyApp.Common.Services;
using Stubs.SignIn;

namespace MyApp.BlazorServer
{
    public static class HostServiceCollectionExtensions
    {
        /// <summary>
        /// The host's services: database, session, keys, toasts, texts, request handlers and sign-in.
        /// </summary>
        public static IServiceCollection AddMyAppHost(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddDbContextFactory<MyAppDbContext>(o => o.UseSqlite(configuration.GetConnectionString("MyApp")));
            // Each invocation of the delegate creates a new context from the factory.
            services.AddSingleton<IDbCtxWrapperFactory>(sp =>
                new DbCtxWrapperFactory(() => sp.GetRequiredService<IDbContextFactory<MyAppDbContext>>().CreateDbContext()));
            // The key lookup needs only the model, so a context is created, its Model handed to
            // the service and the context disposed at once.
            services.AddSingleton<IEntityPkeysSvc>(sp =>
            {
                using var db = sp.GetRequiredService<IDbContextFactory<MyAppDbContext>>().CreateDbContext();
                return new EntityPkeysSvc(db.Model);
            });
            // The session is read once at start-up from the Sessio section and shared by every
            // user. Without that section Get returns null, and the controllers' constructors then
            // throw ArgumentNullException.
            services.AddSingleton<ISessioInfoService>(new SessioInfoService(configuration.GetSection("Sessio").Get<SessioDto>()!));
            services.AddScoped<IAdsToastService, AdsToastService>();
            services.AddLocalization();
            services.AddMediatR(c => c.RegisterServicesFromAssemblyContaining<ComandaCompraGridController>());
            services.AddAuthentication(StubSignInHandler.SchemeName)
                .AddScheme<AuthenticationSchemeOptions, StubSignInHandler>(StubSignInHandler.SchemeName, null);
            services.AddAuthorization();
            services.AddCascadingAuthenticationState();
            return services;
        }

        /// <summary>
        /// Creates the database when it is missing and fills it from the seed data file.
        /// </summary>
        public static async Task InitDatabaseAsync(this IServiceProvider services)
        {
            using var db = services.GetRequiredService<IDbContextFactory<MyAppDbContext>>().CreateDbContext();
            // EnsureCreatedAsync returns false when the database already exists, so seeding runs
            // only on the run that creates it.
            if (!await db.Database.EnsureCreatedAsync()) return;
            var seed = JsonSerializer.Deserialize<SeedData>(await File.ReadAllTextAsync(Path.Combine(AppContext.BaseDirectory, "Data", "seed.json")))!;
            db.AddRange(seed.Exercicis);
            db.AddRange(seed.Series);
            db.AddRange(seed.Proveidors);
            db.AddRange(seed.Articles);
            db.AddRange(seed.Comandes);
            await db.SaveChangesAsync();
        }
    }
}
