// Stand-in for DevExpress Blazor's IFormLayoutGroupInfo: what a group hands to its header template.
namespace DevExpress.Blazor;

public interface IFormLayoutGroupInfo
{
}
