using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Responses
{
    /// <summary>
    /// A row of the purchase order grids; a record, so a row read again equals the one selected before.
    /// </summary>
    public record ObtenirComandesCompraTabularRes
    {
        public int KeyDoc { get; set; }
        public Guid Id { get; set; }
        public int CodiComanda { get; set; }
        public DateTime Data { get; set; }
        public EstatsDocumentEnum Estat { get; set; }
        public string CodiMagatzem { get; set; } = "";
        public string CodiProveidor { get; set; } = "";
        public string? NomFiscal { get; set; }
        public string? Referencia { get; set; }
        public string ImportTotalAmbMask { get; set; } = "";
        public string CodiMoneda { get; set; } = "";
    }
}
