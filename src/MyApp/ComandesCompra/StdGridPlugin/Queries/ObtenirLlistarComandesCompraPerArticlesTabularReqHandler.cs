/*
 * Answers a MediatR request for purchase orders filtered by article range. Handle passes the
 * request to the base class's ExecuteHandlerAsync with ReadCommitted isolation and with
 * MainHandleAsync as the delegate, which receives a database context and a transaction.
 * MainHandleAsync combines the projection, the chained specifications and a no-tracking query over
 * ComandaCompra into an IQueryable. It returns that query unexecuted inside a successful Result.
 * GetTranslation and LogError are overrides the base class calls to turn numeric database results
 * into localized text and to log failures.
 */
using System.Data;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Application.Abstractions.Specifications;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.ComandesCompra.StdGridPlugin.Data.Projections;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.ComandesCompra.StdGridPlugin.Infrastructure;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdGridPlugin.Queries
{
    public class ObtenirLlistarComandesCompraPerArticlesTabularReqHandler : QueryableRequestHandlerBase<ObtenirLlistarComandesCompraPerArticlesTabularReq, ObtenirComandesCompraTabularRes>, IRequestHandler<ObtenirLlistarComandesCompraPerArticlesTabularReq, Result<IQueryable<ObtenirComandesCompraTabularRes>>>
    {
        private ILogger<ObtenirLlistarComandesCompraPerArticlesTabularReqHandler> _logger;
        private IProjectionFactory<IComandaCompraTabularProj> _projection;
        private IStringLocalizer<ComandesCompraTranslation> _myTrad;

        public ObtenirLlistarComandesCompraPerArticlesTabularReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ComandesCompraTranslation> myTrad,
            IProjectionFactory<IComandaCompraTabularProj> projection,
            ILogger<ObtenirLlistarComandesCompraPerArticlesTabularReqHandler> logger)
            : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = myTrad ?? throw new ArgumentNullException("Trad not injected!");
            _projection = projection ?? throw new ArgumentNullException("Projection not injected!");
            // Handle passes this delegate to ExecuteHandlerAsync, so it must be set here before
            // any request is handled.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(ObtenirLlistarComandesCompraPerArticlesTabularReqHandler);
        }

        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> Handle(ObtenirLlistarComandesCompraPerArticlesTabularReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        /// <summary>
        /// The same session filters as the supplier listing, but instead of the supplier range, the orders with a
        /// line whose article is in range.
        /// </summary>
        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> MainHandleAsync(ObtenirLlistarComandesCompraPerArticlesTabularReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // The projection expression is built from the context on each request and is used
            // below as the Select, so the filters run on the entity before it is projected.
            var projectionExpr = await _projection.Create().GetToDtoDataAsync(ctx);

            // Each And narrows the set further. The article rule keeps an order when at least one
            // of its lines falls in the range: with A002 to A003, an order with lines A001 and
            // A003 passes.
            Specification<ComandaCompra> spc = new GetComandesCompraPerEmpresaSpc(req.CodiEmpresa);
            spc = spc.And(new GetComandesCompraPerCanalSpc(req.CodiCanal));
            spc = spc.And(new GetComandesCompraPerExerciciSpc(req.CodiExercici));
            spc = spc.And(new GetComandesCompraPerSerieSpc(req.CodiSerie));
            spc = spc.And(new GetComandesCompraEntreArticlesSpc(req.CodiArticleIni, req.CodiArticleFi));
            spc = spc.And(new GetComandesCompraEntreDatesSpc(req.DataIni, req.DataFi));

            // Nothing runs against the database here; the query executes when the caller
            // enumerates the returned IQueryable, sorted by order number ascending.
            var result = ctx.SetAsNoTracking<ComandaCompra>().Where(spc.ToExpression()).Select(projectionExpr).OrderBy(c => c.CodiComanda);

            return await SuccedResponseAsync(result);
        }

        public override string GetTranslation(int dbResult) => _myTrad != null ? _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult)) : "";

        public override void LogError(System.Exception ex, string message)
        {
            _logger?.LogError(ex, message);
        }
    }
}
