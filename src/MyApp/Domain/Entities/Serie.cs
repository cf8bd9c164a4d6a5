/*
 * Series with company code, series code and name, all strings defaulting to empty.
 */
namespace MyApp.Domain.Entities
{
    public class Serie
    {
        public int CodiEmpresa { get; set; }
        public string CodiSerie { get; set; } = "";
        public string NomSerie { get; set; } = "";
    }
}
