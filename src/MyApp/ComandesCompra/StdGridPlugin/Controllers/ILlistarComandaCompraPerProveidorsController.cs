/*
 * Contract for the by-supplier listing: a grid plus printing, with a supplier range filter. The
 * grid selection is kept in SelComandes, which LlistarComandesCompraPerProveidorsBase turns into
 * its report.
 */
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.ComandesCompra.StdGridPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

public interface ILlistarComandaCompraPerProveidorsController : IBaseGridController, IBaseReportController
{
    IEnumerable<ProveidorMinimalRes>? ProveidorsDataSource { get; }
    LlistarComandesCompraPerProveidorsTabularFilter FilterDto { get; set; }
    IReadOnlyList<object> SelComandes { get; set; }
    IList<EstatFilterInterval> EstatFilterIntervals { get; set; }
    Task OnDropDownProveidorVisibleChangedAsync(bool value);
}
