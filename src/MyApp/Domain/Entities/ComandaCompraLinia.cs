/*
 * One purchase order line, with its article code, quantity, price and amount; CodiArticle is the
 * field the article range rule checks.
 */
namespace MyApp.Domain.Entities
{
    public class ComandaCompraLinia
    {
        public int Id { get; set; }
        public int KeyDoc { get; set; }
        public string CodiArticle { get; set; } = "";
        public string? Descripcio { get; set; }
        public decimal Quantitat { get; set; }
        public decimal Preu { get; set; }
        public decimal Import { get; set; }
    }
}
