// Stand-in for DevExpress Blazor's IGrid: what a page reads from its grid.
namespace DevExpress.Blazor;

public interface IGrid
{
    IReadOnlyList<string> KeyFieldNames { get; }
    object GetDataItemValue(object dataItem, string fieldName);
}
