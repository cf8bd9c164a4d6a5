using DevExpress.Data.Filtering;

namespace MyApp.BlazorComponents
{
    /// <summary>
    /// An entry of a grid's state filter: the criteria it applies and the text it shows.
    /// </summary>
    public class EstatFilterInterval(string criteria, string displayText)
    {
        public CriteriaOperator Criteria { get; } = CriteriaOperator.Parse(criteria);
        public string DisplayText { get; } = displayText;
    }
}
