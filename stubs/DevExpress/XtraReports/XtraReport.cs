// Stand-in for DevExpress.XtraReports.UI.XtraReport: no report engine, it holds the report's title and rows.
namespace DevExpress.XtraReports.UI;

public class XtraReport
{
    public string DisplayName { get; set; } = "";
    public IEnumerable<object> DataSource { get; set; } = [];
}
