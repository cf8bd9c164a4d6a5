/*
 * Host entry point: registers services and creates and seeds the database before any request is
 * served. It then adds Catalan culture, authentication, authorization and antiforgery, and routes
 * the pages of the plugin assembly as well.
 */
using MyApp.BlazorServer;
using MyApp.BlazorServer.Components;
using MyApp.ComandesCompra.StdGridPlugin.Infrastructure;
using MyApp.ComandesCompra.StdGridPlugin.Pages;

var builder = WebApplication.CreateBuilder(args);
// The framework scripts are served from the build output, whatever the environment.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMyAppHost(builder.Configuration).AddComandesCompraStdGridPlugin();

var app = builder.Build();

await app.Services.InitDatabaseAsync();

app.UseRequestLocalization("ca-ES");
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();
app.MapStaticAssets();
// The plugin assembly is added so its routable grid pages are found next to those of App.
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(ComandaCompraGridViewBase).Assembly);

app.Run();
