/*
 * Purchase order header with its number, date, state, supplier, total and lines, plus the company,
 * channel, exercise and series codes that the listings filter on.
 */
using MyApp.Common.Enums;

namespace MyApp.Domain.Entities
{
    public class ComandaCompra
    {
        public int KeyDoc { get; set; }
        /// <summary>
        /// Each new instance draws a fresh Guid unless one is assigned; the grid's form addresses
        /// carry it.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public int CodiEmpresa { get; set; }
        public int CodiCanal { get; set; }
        public int CodiExercici { get; set; }
        public string CodiSerie { get; set; } = "";
        public int CodiComanda { get; set; }
        public DateTime Data { get; set; }
        public EstatsDocumentEnum Estat { get; set; }
        public string CodiMagatzem { get; set; } = "";
        public string CodiProveidor { get; set; } = "";
        public string? Referencia { get; set; }
        public decimal ImportTotal { get; set; }
        public string CodiMoneda { get; set; } = "";
        /// <summary>
        /// Starts as an empty list, and an order with no lines fails the article range rule.
        /// </summary>
        public List<ComandaCompraLinia> Linies { get; set; } = [];
    }
}
