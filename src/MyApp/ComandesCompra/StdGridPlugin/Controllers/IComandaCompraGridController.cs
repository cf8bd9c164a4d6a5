/*
 * Contract that the order grid component drives: an exercise and series filter with dropdown
 * lists, permission checks, and add, edit, delete and clone actions. Delete goes through a
 * confirmation popup that is answered by accept or reject.
 */
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

public interface IComandaCompraGridController : IBaseGridController, IDisposable
{
    /// <summary>
    /// ComandaCompraGrid handles this by copying FilterDto's exercise and series into
    /// ComandaCompraGridEstatPagina.
    /// </summary>
    event Action? OnGuardarEstatPagina;
    List<ExerciciMinimalRes>? ExercicisDataSource { get; }
    List<SerieMinimalRes>? SeriesDataSource { get; }
    ComandaCompraPkeysReq ComandaCompraPkeysReq { get; set; }
    IList<EstatFilterInterval> EstatFilterIntervals { get; set; }
    ComandaCompraTabularFilterReq FilterDto { get; set; }
    bool MostrarEliminarModelPopupVisible { get; set; }
    bool CanAltaRecord();
    bool CanModificarRecord();
    bool CanEliminarRecord();
    bool CanClonarRecord();
    Task AltaModelAsync();
    Task ModificarModelAsync(object model);
    Task EliminarModelAsync(object model);
    Task OnAcceptEliminarModelAsync();
    Task OnRejectEliminarModelAsync();
    /// <summary>
    /// Clone, like edit and delete, receives the grid row as an object; ComandaCompraGrid passes
    /// its last selected row.
    /// </summary>
    Task ClonarModelAsync(object model);
    Task OnSelectedExerciciEventHandlerAsync(ExerciciMinimalRes exercici);
    Task OnSelectedSerieEventHandlerAsync(SerieMinimalRes serie);
    Task OnDropDownExerciciVisibleChangedAsync(bool value);
    Task OnDropDownSerieVisibleChangedAsync(bool value);
}
