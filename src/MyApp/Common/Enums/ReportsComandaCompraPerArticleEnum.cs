namespace MyApp.Common.Enums
{
    public enum ReportsComandaCompraPerArticleEnum
    {
        Comandes,
        LiniesArticles
    }

    /// <summary>
    /// A report type with the text that the report combo shows for it.
    /// </summary>
    public class ReportsComandaCompraPerArticleWrapper
    {
        public ReportsComandaCompraPerArticleEnum Value { get; set; }
        public string DisplayName { get; set; } = "";
    }
}
