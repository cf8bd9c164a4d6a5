namespace MyApp.ComandesCompra.StdGridPlugin.Data.Responses
{
    /// <summary>
    /// A row of the report of order lines; its fields are the report's columns.
    /// </summary>
    public record ObtenirLiniesComandesCompraRes(int Comanda, string Article, string? Descripcio, decimal Quantitat, decimal Preu, decimal Import);
}
