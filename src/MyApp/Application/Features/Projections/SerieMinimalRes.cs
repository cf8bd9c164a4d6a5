/*
 * Series projection with company, code and name, used by the series dropdown and the filters.
 */
namespace MyApp.Application.Features.SerieFeatures.Projections
{
    public record SerieMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public string CodiSerie { get; set; } = "";
        public string? NomSerie { get; set; }
    }
}
