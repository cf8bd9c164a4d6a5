using DevExpress.Blazor;
using DevExpress.Data.Linq;

namespace MyApp.BlazorServer.Abstractions.ViewControllers
{
    /// <summary>
    /// What a page's markup reads from a controller that drives a grid.
    /// </summary>
    public interface IBaseGridController
    {
        event Action? OnStateChanged;
        EntityInstantFeedbackSource DataSource { get; }
        IReadOnlyList<string> KeyFieldNames { get; }
        IGrid GridRef { get; set; }
        bool IsLoadingGrid { get; }
        Task InitGridAsync();
        string BuscarTrad(string trad);
    }
}
