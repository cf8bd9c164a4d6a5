/*
 * Each instance gets its own database, named by a new Guid and held open by one connection for the
 * instance's life. The configuration reads appsettings.json with the connection string replaced,
 * and the database is seeded before any component renders. The helpers find elements by CSS
 * selector and visible text, and throw when nothing matches.
 */
using System.Globalization;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MyApp.BlazorServer;
using MyApp.BlazorServer.Data;
using MyApp.ComandesCompra.StdGridPlugin.Infrastructure;

namespace MyApp.Tests;

/// <summary>
/// The program's own service graph on a seeded in-memory SQLite database, and the clicks the tests make.
/// </summary>
public abstract class TestHost : BunitContext
{
    /// <summary>
    /// A shared-cache in-memory SQLite database is dropped when its last connection closes, so this
    /// connection stays open until Dispose.
    /// </summary>
    private readonly SqliteConnection _keepAlive;

    protected TestHost()
    {
        var connectionString = $"Data Source=file:{Guid.NewGuid():N}?mode=memory&cache=shared";
        _keepAlive = new SqliteConnection(connectionString);
        _keepAlive.Open();
        // The in-memory source comes after appsettings.json, so it overrides that file's MyApp
        // connection string.
        var configuration = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json")
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ConnectionStrings:MyApp"] = connectionString })
            .Build();
        Services.AddMyAppHost(configuration).AddComandesCompraStdGridPlugin();
        Services.InitDatabaseAsync().GetAwaiter().GetResult();
        // Loose mode makes JavaScript calls that were not set up return defaults instead of
        // failing the render.
        JSInterop.Mode = JSRuntimeMode.Loose;
        // The program renders in Catalan (UseRequestLocalization).
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("ca-ES");
    }

    protected MyAppDbContext Db() => Services.GetRequiredService<IDbContextFactory<MyAppDbContext>>().CreateDbContext();

    protected string Uri => Services.GetRequiredService<NavigationManager>().Uri;

    // The order numbers of the grid's rows, as shown.
    protected static List<int> Rows<T>(IRenderedComponent<T> cut) where T : IComponent =>
        cut.FindAll("table.grid tbody tr").Select(r => int.Parse(r.Children[1].TextContent)).ToList();

    protected static void Button<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
        cut.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

    protected static void Pick<T>(IRenderedComponent<T> cut, string combo, string text) where T : IComponent
    {
        cut.Find($"{combo} button.open").Click();
        // Clicks the first item whose text contains the given text, so a short text can match an
        // earlier item.
        cut.FindAll($"{combo} li").First(li => li.TextContent.Contains(text)).Click();
    }

    protected static void Select<T>(IRenderedComponent<T> cut, params int[] comandes) where T : IComponent
    {
        foreach (var comanda in comandes)
            cut.FindAll("table.grid tbody tr").First(r => r.Children[1].TextContent == $"{comanda}").QuerySelector("input")!.Change(true);
    }

    protected override void Dispose(bool disposing)
    {
        // The base disposes the services first; the database is dropped only when this last
        // connection closes.
        base.Dispose(disposing);
        _keepAlive.Dispose();
    }
}
