/*
 * Serves the listing of purchase orders by supplier. Rows come through MediatR, built from the
 * session's company, channel, exercise and series plus the supplier and date ranges the user
 * enters. The supplier combo is filled for the session's company. Apart from its inputs, the rows
 * have the same shape as every other grid in this plug-in.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using MediatR;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.ComandesCompra.StdGridPlugin.Facades
{
    public interface ILlistarComandesCompraPerProveidorsFacade
    {
        Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(string codiProveidorIni, string codiProveidorFi, DateTime dataIni, DateTime dataFi);
        Task<List<ProveidorMinimalRes>> ProveidorCmbDataAsync();
    }

    public class LlistarComandesCompraPerProveidorsFacade : ILlistarComandesCompraPerProveidorsFacade
    {
        private readonly IMediator _mediator;
        private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
        private readonly ISessioInfoService _sessioInfoService;

        public LlistarComandesCompraPerProveidorsFacade(IMediator mediator, IDbCtxWrapperFactory dbCtxWrapperFactory, ISessioInfoService sessioInfoService)
        {
            _mediator = mediator ?? throw new ArgumentNullException("Mediator not ijected");
            _dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not ijected");
            _sessioInfoService = sessioInfoService ?? throw new ArgumentNullException("SessioInfoService not ijected");
        }

        /// <summary>
        /// Exercise and series are taken from the session, unlike the listing by orders, where the
        /// user picks them.
        /// </summary>
        public async Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(string codiProveidorIni, string codiProveidorFi, DateTime dataIni, DateTime dataFi)
        {
            var sessio = _sessioInfoService.GetSessio();
            var result = await _mediator.Send(new ObtenirLlistarComandesCompraPerProveidorsTabularReq
            {
                CodiEmpresa = sessio.CodiEmpresa,
                CodiCanal = sessio.CodiCanal,
                CodiExercici = sessio.CodiExercici,
                CodiSerie = sessio.CodiSerie,
                CodiProveidorIni = codiProveidorIni,
                CodiProveidorFi = codiProveidorFi,
                DataIni = dataIni,
                DataFi = dataFi
            });
            // Only Data is returned, as a query not yet run.
            return result.Data!;
        }

        /// <summary>
        /// Lists the session company's suppliers ordered by code, matching the text order of the
        /// supplier range.
        /// </summary>
        public Task<List<ProveidorMinimalRes>> ProveidorCmbDataAsync() => CmbData.ProveidorsAsync(_dbCtxWrapperFactory, _sessioInfoService.GetSessio().CodiEmpresa);
    }
}
