/*
 * Builds a report of purchase order grid rows, enumerating them once when the report is built and
 * keeping them as a list.
 */
using DevExpress.XtraReports.UI;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

/// <summary>
/// The date becomes text in the current culture's short format, and the total keeps its already
/// masked text.
/// </summary>
internal static class ComandesCompraReports
{
    /// <summary>
    /// The report of the given orders, one row an order.
    /// </summary>
    public static XtraReport Comandes(string displayName, IEnumerable<ObtenirComandesCompraTabularRes> comandes) => new()
    {
        DisplayName = displayName,
        DataSource = comandes.Select(c => new { Comanda = c.CodiComanda, Data = c.Data.ToShortDateString(), Proveidor = c.CodiProveidor, Nom = c.NomFiscal, Total = c.ImportTotalAmbMask, Moneda = c.CodiMoneda }).ToList()
    };
}
