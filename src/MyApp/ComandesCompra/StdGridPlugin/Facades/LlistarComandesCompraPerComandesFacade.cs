/*
 * Serves the listing of purchase orders by order. Rows come through MediatR with the session's
 * company and channel. Exercise, series, dates and the pending flag come from the user's filter,
 * and the supplier range comes as separate arguments. The exercise, series and supplier combos are
 * filled for the session's company.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using MediatR;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.ComandesCompra.StdGridPlugin.Data.Models;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.ComandesCompra.StdGridPlugin.Facades
{
    public interface ILlistarComandesCompraPerComandesFacade
    {
        Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(LlistarComandesCompraPerComandesTabularFilter filter,
            string codiProveidorIni, string codiProveidorFi);
        Task<List<ExerciciMinimalRes>> ExerciciCmbDataAsync();
        Task<List<SerieMinimalRes>> SerieCmbDataAsync();
        Task<List<ProveidorMinimalRes>> ProveidorCmbDataAsync();
    }

    public class LlistarComandesCompraPerComandesFacade : ILlistarComandesCompraPerComandesFacade
    {
        private readonly IMediator _mediator;
        private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
        private readonly ISessioInfoService _sessioInfoService;

        public LlistarComandesCompraPerComandesFacade(IMediator mediator, IDbCtxWrapperFactory dbCtxWrapperFactory, ISessioInfoService sessioInfoService)
        {
            _mediator = mediator ?? throw new ArgumentNullException("Mediator not ijected");
            _dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not ijected");
            _sessioInfoService = sessioInfoService ?? throw new ArgumentNullException("SessioInfoService not ijected");
        }

        /// <summary>
        /// filter.Exercici and filter.Serie are dereferenced, so both must be set before calling;
        /// the supplier bounds are passed through unchanged.
        /// </summary>
        public async Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(LlistarComandesCompraPerComandesTabularFilter filter,
            string codiProveidorIni, string codiProveidorFi)
        {
            var sessio = _sessioInfoService.GetSessio();
            var result = await _mediator.Send(new ObtenirLlistarComandesCompraPerComandesTabularReq
            {
                CodiEmpresa = sessio.CodiEmpresa,
                CodiCanal = sessio.CodiCanal,
                CodiExercici = filter.Exercici.CodiExercici,
                CodiSerie = filter.Serie.CodiSerie,
                CodiProveidorIni = codiProveidorIni,
                CodiProveidorFi = codiProveidorFi,
                DataIni = filter.DataIni,
                DataFi = filter.DataFi,
                NomesPendents = filter.NomesPendents
            });
            // As in the other facades, only the deferred queryable in Data is returned.
            return result.Data!;
        }

        /// <summary>
        /// Each combo call opens and disposes its own context through CmbData.
        /// </summary>
        public Task<List<ExerciciMinimalRes>> ExerciciCmbDataAsync() => CmbData.ExercicisAsync(_dbCtxWrapperFactory, _sessioInfoService.GetSessio().CodiEmpresa);

        public Task<List<SerieMinimalRes>> SerieCmbDataAsync() => CmbData.SeriesAsync(_dbCtxWrapperFactory, _sessioInfoService.GetSessio().CodiEmpresa);

        public Task<List<ProveidorMinimalRes>> ProveidorCmbDataAsync() => CmbData.ProveidorsAsync(_dbCtxWrapperFactory, _sessioInfoService.GetSessio().CodiEmpresa);
    }
}
