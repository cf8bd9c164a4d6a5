/*
 * Component base for the by-articles listing. GetReportAsync builds either an orders report from
 * the grid selection or a report of lines fetched through the facade.
 */
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using MyApp.ComandesCompra.StdGridPlugin.Controllers;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.ComandesCompra.StdGridPlugin.Facades;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

public abstract class LlistarComandesCompraPerArticlesBase : ControllerComponentBase<ILlistarComandaCompraPerArticlesController>
{
    [Inject] public ILlistarComandesCompraPerArticlesFacade Facade { get; set; } = null!;

    /// <summary>
    /// The report chosen in SelReport: the selected orders, or their lines whose article is in the filter's range.
    /// </summary>
    protected async Task<XtraReport> GetReportAsync()
    {
        // Cast throws if any selected row is not an ObtenirComandesCompraTabularRes. In both
        // branches the rows are sorted by order code.
        var comandes = Controller.SelComandes.Cast<ObtenirComandesCompraTabularRes>().OrderBy(c => c.CodiComanda).ToList();
        if (Controller.SelReport == ReportsComandaCompraPerArticleEnum.Comandes)
            return ComandesCompraReports.Comandes(Controller.BuscarTrad("Comandes seleccionades"), comandes);

        // Only the selected orders' keys are sent. A missing article bound falls back to the empty
        // string or the Z-filled code.
        var linies = await Facade.LiniesComandesAsync(comandes.Select(c => c.KeyDoc),
            Controller.FilterDto.ArticleIni?.CodiArticle ?? string.Empty, Controller.FilterDto.ArticleFi?.CodiArticle ?? "ZZZZZZZZZZZZZZZ");
        return new XtraReport { DisplayName = Controller.BuscarTrad("Línies dels articles"), DataSource = linies };
    }
}
