/*
 * Checks the purchase order specifications in memory, without a database. And requires both rules,
 * and the supplier and date ranges include both bounds. The state rule matches one state, and the
 * article range needs a line in range.
 */
using MyApp.Application.Abstractions.Specifications;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;

namespace MyApp.Tests;

public class SpecificationTests
{
    /// <summary>
    /// Compiles the same expression tree that the query handler passes to Where into a delegate,
    /// then applies it to one order.
    /// </summary>
    private static bool Fits(Specification<ComandaCompra> spc, ComandaCompra comanda) => spc.ToExpression().Compile()(comanda);

    [Fact]
    public void And_requires_both_rules()
    {
        var spc = new GetComandesCompraPerEmpresaSpc(1).And(new GetComandesCompraPerSerieSpc("A"));

        Assert.True(Fits(spc, new ComandaCompra { CodiEmpresa = 1, CodiSerie = "A" }));
        Assert.False(Fits(spc, new ComandaCompra { CodiEmpresa = 1, CodiSerie = "B" }));
        Assert.False(Fits(spc, new ComandaCompra { CodiEmpresa = 2, CodiSerie = "A" }));
    }

    [Theory]
    [InlineData("P001", false)]
    [InlineData("P002", true)]
    [InlineData("P003", true)]
    [InlineData("P004", false)]
    public void Supplier_range_includes_its_bounds(string codiProveidor, bool fits) =>
        Assert.Equal(fits, Fits(new GetComandesCompraEntreProveidorsSpc("P002", "P003"), new ComandaCompra { CodiProveidor = codiProveidor }));

    [Theory]
    [InlineData("2026-01-31", false)]
    [InlineData("2026-02-01", true)]
    [InlineData("2026-02-28", true)]
    [InlineData("2026-03-01", false)]
    public void Date_range_includes_its_bounds(string data, bool fits) =>
        Assert.Equal(fits, Fits(new GetComandesCompraEntreDatesSpc(new DateTime(2026, 2, 1), new DateTime(2026, 2, 28)), new ComandaCompra { Data = DateTime.Parse(data) }));

    [Fact]
    public void State_keeps_only_that_state()
    {
        var spc = new GetComandesCompraPerEstatSpc(EstatsDocumentEnum.Obert);

        Assert.True(Fits(spc, new ComandaCompra { Estat = EstatsDocumentEnum.Obert }));
        Assert.False(Fits(spc, new ComandaCompra { Estat = EstatsDocumentEnum.Traspassat }));
    }

    [Fact]
    public void Article_range_needs_one_line_in_range()
    {
        var spc = new GetComandesCompraEntreArticlesSpc("A002", "A003");

        Assert.True(Fits(spc, new ComandaCompra { Linies = [new() { CodiArticle = "A001" }, new() { CodiArticle = "A003" }] }));
        Assert.False(Fits(spc, new ComandaCompra { Linies = [new() { CodiArticle = "A001" }, new() { CodiArticle = "A004" }] }));
        // A new order has an empty line list, so it does not fit the article range.
        Assert.False(Fits(spc, new ComandaCompra()));
    }
}
