/*
 * Serves the main purchase order grid. It loads rows through MediatR using the session's company
 * and channel plus the exercise and series the user picks. It sends a delete request by document
 * key. It fills the exercise and series combos for the session's company. The session is read
 * again on every call, so each call uses whatever the session service returns at that moment.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using MediatR;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdGridPlugin.Facades
{
    public interface IComandaCompraGridFacade
    {
        Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(int codiExercici, string codiSerie);
        Task<Result<int>> EliminarModelAsync(int keyDoc);
        Task<List<ExerciciMinimalRes>> ExerciciCmbDataAsync();
        Task<List<SerieMinimalRes>> SerieCmbDataAsync();
    }

    public class ComandaCompraGridFacade : IComandaCompraGridFacade
    {
        private readonly IMediator _mediator;
        private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
        private readonly ISessioInfoService _sessioInfoService;

        public ComandaCompraGridFacade(IMediator mediator, IDbCtxWrapperFactory dbCtxWrapperFactory, ISessioInfoService sessioInfoService)
        {
            // Each dependency is checked at construction, so a missing registration fails when the
            // facade is built rather than on first use.
            _mediator = mediator ?? throw new ArgumentNullException("Mediator not ijected");
            _dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not ijected");
            _sessioInfoService = sessioInfoService ?? throw new ArgumentNullException("SessioInfoService not ijected");
        }

        public async Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(int codiExercici, string codiSerie)
        {
            var sessio = _sessioInfoService.GetSessio();
            var result = await _mediator.Send(new ObtenirComandesCompraTabularReq
            {
                CodiEmpresa = sessio.CodiEmpresa,
                CodiCanal = sessio.CodiCanal,
                CodiExercici = codiExercici,
                CodiSerie = codiSerie
            });
            // Only the queryable is passed on; the result's other members are dropped here, and
            // the query is still deferred.
            return result.Data!;
        }

        /// <summary>
        /// The handler's Result&lt;int&gt; reaches the caller unchanged.
        /// </summary>
        public Task<Result<int>> EliminarModelAsync(int keyDoc) => _mediator.Send(new EliminarComandaCompraReq { KeyDoc = keyDoc });

        /// <summary>
        /// The company comes from the session, so both combos list only that company's rows.
        /// </summary>
        public Task<List<ExerciciMinimalRes>> ExerciciCmbDataAsync() => CmbData.ExercicisAsync(_dbCtxWrapperFactory, _sessioInfoService.GetSessio().CodiEmpresa);

        public Task<List<SerieMinimalRes>> SerieCmbDataAsync() => CmbData.SeriesAsync(_dbCtxWrapperFactory, _sessioInfoService.GetSessio().CodiEmpresa);
    }
}
