/*
 * Article projection carrying only the company, code and name that article dropdowns and range
 * bounds use.
 */
namespace MyApp.Application.Features.ArticleFeatures.Projections
{
    public record ArticleMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public string CodiArticle { get; set; } = "";
        public string? NomArticle { get; set; }
    }
}
