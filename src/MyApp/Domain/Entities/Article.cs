/*
 * Article with its company code, article code and name; strings default to empty.
 */
namespace MyApp.Domain.Entities
{
    public class Article
    {
        public int CodiEmpresa { get; set; }
        public string CodiArticle { get; set; } = "";
        public string NomArticle { get; set; } = "";
    }
}
