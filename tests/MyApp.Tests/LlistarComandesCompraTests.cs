/*
 * Tests three purchase order listing pages through bUnit: by orders, by suppliers and by articles.
 * Filters are set through combos, the checkbox, the date edit or directly on the controller's
 * FilterDto. Buscar runs the search, and the tests check the order numbers in the grid. The print
 * tests select rows, press Imprimir, confirm with Si and compare the report viewer's rows as text.
 */
using Bunit;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.ComandesCompra.StdGridPlugin.Components;
using MyApp.Common.Enums;

namespace MyApp.Tests;

public class LlistarComandesCompraTests : TestHost
{
    /// <summary>
    /// Joins the cell texts of each report row with single spaces. Numbers and dates come out in
    /// Catalan format because TestHost sets ca-ES, for example 290,00 and 20/2/2026.
    /// </summary>
    private static List<string> ReportRows<T>(IRenderedComponent<T> cut) where T : Microsoft.AspNetCore.Components.IComponent =>
        cut.FindAll(".report-viewer tbody tr").Select(r => string.Join(" ", r.Children.Select(c => c.TextContent))).ToList();

    [Fact]
    public void Per_comandes_defaults_list_every_order_of_the_exercise_and_series()
    {
        var cut = Render<LlistarComandesCompraPerComandes>();

        Button(cut, "Buscar");

        Assert.Equal([6, 5, 4, 3, 2, 1], Rows(cut));
    }

    [Fact]
    public void Per_comandes_supplier_range_narrows()
    {
        var cut = Render<LlistarComandesCompraPerComandes>();

        Pick(cut, "#deproveidor_combobox", "P002");
        Pick(cut, "#aproveidor_combobox", "P003");
        Button(cut, "Buscar");

        // Both bounds are inclusive, so P002 to P003 keeps orders 3 and 2.
        Assert.Equal([3, 2], Rows(cut));
    }

    [Fact]
    public void Per_comandes_only_pending_keeps_the_open_orders()
    {
        var cut = Render<LlistarComandesCompraPerComandes>();

        cut.Find("#nomespendents_checkbox").Change(true);
        Button(cut, "Buscar");

        // The dropped orders, 4 and 1, are the two that the grid's Traspassat filter keeps.
        Assert.Equal([6, 5, 3, 2], Rows(cut));
    }

    [Fact]
    public void Per_proveidors_searches_the_supplier_and_date_ranges()
    {
        var cut = Render<LlistarComandesCompraPerProveidors>();
        Button(cut, "Buscar");
        Assert.Equal([6, 5, 4, 3, 2, 1], Rows(cut));

        // The upper supplier bound is set on the controller without using the combo. With dates
        // from 2026-02-01 as well, only order 4 remains.
        cut.Instance.Controller.FilterDto.ProveidorFi = new ProveidorMinimalRes { CodiProveidor = "P001" };
        cut.Find("#dedata_dateedit").Change("2026-02-01");
        Button(cut, "Buscar");

        Assert.Equal([4], Rows(cut));
    }

    [Fact]
    public void Per_proveidors_prints_the_selected_orders_by_supplier()
    {
        var cut = Render<LlistarComandesCompraPerProveidors>();
        Button(cut, "Buscar");
        // Imprimir stays disabled until at least one row is selected.
        Assert.True(cut.FindAll("button").Single(b => b.TextContent == "Imprimir").HasAttribute("disabled"));

        Select(cut, 5, 2);
        Button(cut, "Imprimir");
        Button(cut, "Si");

        // Orders selected as 5 then 2 print in ascending order number, not in the order they were
        // selected.
        Assert.Equal(["2 20/2/2026 P002 Fustes del Montseny SA 290,00 EUR", "5 25/9/2026 P004 Electro Ripoll SL 251,00 EUR"], ReportRows(cut));
        cut.Find(".report-popup button.close").Click();
        Assert.Empty(cut.FindAll(".popup"));
    }

    [Fact]
    public void Per_proveidors_no_closes_without_a_report()
    {
        var cut = Render<LlistarComandesCompraPerProveidors>();
        Button(cut, "Buscar");
        Select(cut, 5);

        Button(cut, "Imprimir");
        Button(cut, "No");

        Assert.Empty(cut.FindAll(".popup"));
        Assert.False(cut.Instance.Controller.IsReportPopupVisible);
    }

    [Fact]
    public void Per_articles_searches_the_orders_with_a_line_in_the_article_range()
    {
        var cut = Render<LlistarComandesCompraPerArticles>();
        Button(cut, "Buscar");
        Assert.Equal([6, 5, 4, 3, 2, 1], Rows(cut));

        Pick(cut, "#dearticle_combobox", "A004");
        Pick(cut, "#aarticle_combobox", "A004");
        Button(cut, "Buscar");

        // A range of A004 to A004 keeps orders 5, 4 and 1, the ones with an A004 line.
        Assert.Equal([5, 4, 1], Rows(cut));
    }

    [Theory]
    [InlineData("Comandes seleccionades", new[] { "1 15/1/2026 P001 Ferros Garrotxa SL 52,00 EUR", "5 25/9/2026 P004 Electro Ripoll SL 251,00 EUR" })]
    [InlineData("Línies dels articles", new[] { "1 A004 Cable 2,5 mm 50,0 0,8 40,0", "5 A004 Cable 2,5 mm 200,0 0,78 156,0" })]
    public void Per_articles_prints_the_chosen_report(string report, string[] rows)
    {
        var cut = Render<LlistarComandesCompraPerArticles>();
        cut.Instance.Controller.FilterDto.ArticleIni = new ArticleMinimalRes { CodiArticle = "A004" };
        cut.Instance.Controller.FilterDto.ArticleFi = new ArticleMinimalRes { CodiArticle = "A004" };
        Button(cut, "Buscar");
        Select(cut, 5, 1);

        Button(cut, "Imprimir");
        // The report type is chosen after Imprimir and before confirming. The lines report lists
        // only the A004 lines of the selected orders 1 and 5, not those of order 4.
        Pick(cut, "#tipusreport_combobox", report);
        Button(cut, "Si");

        Assert.Equal(rows, ReportRows(cut));
    }
}
