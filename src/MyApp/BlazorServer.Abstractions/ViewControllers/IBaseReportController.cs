using MyApp.Common.Enums;

namespace MyApp.BlazorServer.Abstractions.ViewControllers
{
    /// <summary>
    /// What a page's markup reads from a controller that prints: the print type popup and the report popup.
    /// </summary>
    public interface IBaseReportController
    {
        IList<TipusImpresioEnum> OpcionsImpresio { get; }
        TipusImpresioEnum OpcioImpresioSel { get; set; }
        bool IsMostrarReportValidationPopupVisible { get; }
        bool IsReportPopupVisible { get; }
        bool GetIsImprimirModelButtonEnabled();
        Task MostrarReportValidationPopupAsync();
        Task OnAcceptMostrarReportAsync();
        Task OnRejectMostrarReportAsync();
        Task OnTancarReportAsync();
    }
}
