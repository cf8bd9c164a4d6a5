/*
 * Supplier projection with company, code and fiscal name, used as the supplier range bounds in
 * filters.
 */
namespace MyApp.Application.Features.ProveidorFeatures.Projections
{
    public record ProveidorMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public string CodiProveidor { get; set; } = "";
        public string? NomFiscal { get; set; }
    }
}
