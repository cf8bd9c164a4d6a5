/*
 * Component base for the by-supplier listing. The report is built synchronously from the
 * controller's selection and wrapped in a completed task to fit the async signature.
 */
using DevExpress.XtraReports.UI;
using MyApp.ComandesCompra.StdGridPlugin.Controllers;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

public abstract class LlistarComandesCompraPerProveidorsBase : ControllerComponentBase<ILlistarComandaCompraPerProveidorsController>
{
    /// <summary>
    /// The selected orders, ordered by supplier.
    /// </summary>
    protected Task<XtraReport> GetReportAsync() => Task.FromResult(ComandesCompraReports.Comandes(Controller.BuscarTrad("Comandes per proveïdor"),
        Controller.SelComandes.Cast<ObtenirComandesCompraTabularRes>().OrderBy(c => c.CodiProveidor).ThenBy(c => c.CodiComanda)));
}
