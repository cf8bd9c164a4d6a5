/*
 * Contract for the listing by orders: a grid without printing, filtered by exercise, series,
 * supplier range and state. Each dropdown reports opening and closing through its VisibleChanged
 * method, so its list can be loaded at that point.
 */
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.ComandesCompra.StdGridPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

public interface ILlistarComandaCompraPerComandesController : IBaseGridController
{
    List<ExerciciMinimalRes>? ExercicisDataSource { get; }
    List<SerieMinimalRes>? SeriesDataSource { get; }
    List<ProveidorMinimalRes>? ProveidorsDataSource { get; }
    LlistarComandesCompraPerComandesTabularFilter FilterDto { get; set; }
    IList<EstatFilterInterval> EstatFilterIntervals { get; set; }
    Task OnDropDownExerciciVisibleChangedAsync(bool value);
    Task OnDropDownSerieVisibleChangedAsync(bool value);
    Task OnDropDownProveidorVisibleChangedAsync(bool value);
}
