/*
 * Contract for the by-articles listing, a grid plus printing. LlistarComandesCompraPerArticlesBase
 * reads SelComandes, SelReport and FilterDto's article bounds to build its report. The article and
 * report-type dropdowns are told when they open and close.
 */
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.ComandesCompra.StdGridPlugin.Data.Models;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

public interface ILlistarComandaCompraPerArticlesController : IBaseGridController, IBaseReportController, IDisposable
{
    IEnumerable<ArticleMinimalRes>? ArticlesDataSource { get; }
    List<ReportsComandaCompraPerArticleWrapper>? TipusReportsEnumDataSource { get; }
    LlistarComandesCompraPerArticlesTabularFilter FilterDto { get; set; }
    IReadOnlyList<object> SelComandes { get; set; }
    IList<EstatFilterInterval> EstatFilterIntervals { get; set; }
    ReportsComandaCompraPerArticleEnum SelReport { get; set; }
    Task OnDropDownArticleVisibleChangedAsync(bool value);
    Task OnDropDownTipusReportsVisibleChangedAsync(bool value);
}
