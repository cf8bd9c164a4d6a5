/*
 * Drives the ComandaCompraGrid page through bUnit on TestHost's seeded database. Each test renders
 * the grid and waits for rows, then picks combo items, selects rows and clicks buttons. It then
 * checks the order numbers shown, the address navigated to, the database contents and the toasts
 * raised through IAdsToastService's OnShow event. The seed holds ten orders, six of them in the
 * grid's opening exercise and series.
 */
using Bunit;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MyApp.BlazorComponents;
using MyApp.ComandesCompra.StdGridPlugin.Components;
using MyApp.ComandesCompra.StdGridPlugin.Controllers;

namespace MyApp.Tests;

public class ComandaCompraGridTests : TestHost
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this list starts empty every time.
    /// </summary>
    private readonly List<(string Text, AdsToastLevel Level)> _toasts = [];

    public ComandaCompraGridTests() => Services.GetRequiredService<IAdsToastService>().OnShow += (text, level) => _toasts.Add((text, level));

    private IRenderedComponent<ComandaCompraGrid> RenderGrid(bool reloadSettings = false)
    {
        // Retries until at least one row is shown, so a grid that stays empty times out here.
        var cut = Render<ComandaCompraGrid>(p => p.Add(c => c.ReloadSettings, reloadSettings));
        cut.WaitForAssertion(() => Assert.NotEmpty(Rows(cut)));
        return cut;
    }

    [Fact]
    public void Lists_the_session_exercise_and_series()
    {
        Assert.Equal([6, 5, 4, 3, 2, 1], Rows(RenderGrid()));
    }

    [Fact]
    public void Another_exercise_reloads_the_grid()
    {
        var cut = RenderGrid();

        Pick(cut, "#exercici_combobox", "2025");

        Assert.Equal([2, 1], Rows(cut));
    }

    [Fact]
    public void Another_series_reloads_the_grid()
    {
        var cut = RenderGrid();

        Pick(cut, "#serie_combobox", "Sèrie B");

        Assert.Equal([2, 1], Rows(cut));
    }

    [Fact]
    public void State_filter_keeps_the_rows_of_that_state()
    {
        var cut = RenderGrid();

        // The filter row's state combo keeps only the Traspassat orders, which are 4 and 1 in the
        // seed.
        Pick(cut, "tr.filter-row", "Traspassat");

        Assert.Equal([4, 1], Rows(cut));
    }

    [Theory]
    [InlineData("Nou", "comandacompra_form?exercici=2026&serie=A")]
    [InlineData("Modificar", "comandacompra_form/{0}")]
    [InlineData("Clonar", "comandacompra_form/{0}?clone=true")]
    public void New_edit_and_clone_go_to_the_form(string button, string address)
    {
        var cut = RenderGrid();
        // The form addresses carry the order's Guid Id, so the Id of order 3 in exercise 2026,
        // series A is read from the database.
        var id = Db().Set<Domain.Entities.ComandaCompra>().Single(c => c.CodiExercici == 2026 && c.CodiSerie == "A" && c.CodiComanda == 3).Id;

        Select(cut, 3);
        Button(cut, button);

        // string.Format leaves the Nou address unchanged because it has no placeholder. The others
        // get the Id, as in comandacompra_form/{Id}?clone=true.
        Assert.EndsWith(string.Format(address, id), Uri);
    }

    [Fact]
    public void Delete_removes_that_order_toasts_and_reloads()
    {
        var cut = RenderGrid();

        Select(cut, 3);
        Button(cut, "Eliminar");
        Button(cut, "Si");

        using var db = Db();
        Assert.DoesNotContain(db.Set<Domain.Entities.ComandaCompra>(), c => c.CodiExercici == 2026 && c.CodiSerie == "A" && c.CodiComanda == 3);
        Assert.Equal(9, db.Set<Domain.Entities.ComandaCompra>().Count());
        Assert.Equal(11, db.Set<Domain.Entities.ComandaCompraLinia>().Count());
        Assert.Equal([("Comanda eliminada correctament.", AdsToastLevel.Success)], _toasts);
        Assert.Equal([6, 5, 4, 2, 1], Rows(cut));
    }

    [Fact]
    public void No_deletes_nothing()
    {
        var cut = RenderGrid();

        Select(cut, 3);
        Button(cut, "Eliminar");
        Button(cut, "No");

        Assert.Empty(cut.FindAll(".popup"));
        Assert.Equal(10, Db().Set<Domain.Entities.ComandaCompra>().Count());
        Assert.Empty(_toasts);
    }

    [Fact]
    public void Delete_of_an_order_that_is_gone_toasts_the_failure()
    {
        var cut = RenderGrid();
        Select(cut, 3);
        Button(cut, "Eliminar");
        // The order is deleted directly after the confirmation opens, so the confirmed delete
        // finds no record; the grid still reloads without it.
        Db().Set<Domain.Entities.ComandaCompra>().Where(c => c.CodiExercici == 2026 && c.CodiSerie == "A" && c.CodiComanda == 3).ExecuteDelete();

        Button(cut, "Si");

        Assert.Equal([("No s'ha trobat cap registre.", AdsToastLevel.Error)], _toasts);
        Assert.Equal([6, 5, 4, 2, 1], Rows(cut));
    }

    [Fact]
    public void Database_error_while_deleting_toasts_a_failed_result()
    {
        var cut = RenderGrid();
        Select(cut, 3);
        Button(cut, "Eliminar");
        // Dropping the line table makes the delete fail in the database; the order count staying
        // at ten shows that the header was not removed either.
        Db().Database.ExecuteSqlRaw("DROP TABLE ComandaCompraLinia");

        Button(cut, "Si");

        Assert.Equal(AdsToastLevel.Error, Assert.Single(_toasts).Level);
        Assert.Equal(10, Db().Set<Domain.Entities.ComandaCompra>().Count());
    }

    [Fact]
    public void Page_state_is_restored_only_with_reload_settings()
    {
        // Picking 2025 and then leaving through Nou keeps the page state. A fresh grid restores
        // that state only when ReloadSettings is true; otherwise it opens on the six default rows.
        var cut = RenderGrid();
        Pick(cut, "#exercici_combobox", "2025");
        Button(cut, "Nou");

        Assert.Equal([2, 1], Rows(RenderGrid(reloadSettings: true)));
        Assert.Equal(6, Rows(RenderGrid()).Count);
    }
}
