/*
 * MediatR handler that returns a deferred, untracked query of purchase orders projected to tabular
 * rows and ordered by order code. Handle runs MainHandleAsync through the base's
 * ExecuteHandlerAsync at ReadCommitted isolation, using the delegate the constructor assigns.
 * MainHandleAsync filters by company, channel, fiscal year, series, supplier range and date range,
 * with no filter on document state. The base uses GetTranslation and LogError to localize database
 * result codes and to log failures.
 */
using System.Data;
using MyApp.ComandesCompra.StdGridPlugin.Data.Projections;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.ComandesCompra.StdGridPlugin.Infrastructure;

using MyApp.Common.Wrapper;

using MyApp.Domain.Entities;
using Microsoft.Extensions.Localization;
using MediatR;

using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Application.Abstractions.Specifications;

namespace MyApp.ComandesCompra.StdGridPlugin.Queries
{    public class ObtenirLlistarComandesCompraPerProveidorsTabularReqHandler : QueryableRequestHandlerBase<ObtenirLlistarComandesCompraPerProveidorsTabularReq, ObtenirComandesCompraTabularRes>, IRequestHandler<ObtenirLlistarComandesCompraPerProveidorsTabularReq, Result<IQueryable<ObtenirComandesCompraTabularRes>>>
    {
        private ILogger<ObtenirLlistarComandesCompraPerProveidorsTabularReqHandler> _logger;
        private IProjectionFactory<IComandaCompraTabularProj> _projection;
        private IStringLocalizer<ComandesCompraTranslation> _myTrad;

        public ObtenirLlistarComandesCompraPerProveidorsTabularReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory, 
            IStringLocalizer<ComandesCompraTranslation> myTrad,
            IProjectionFactory<IComandaCompraTabularProj> projection,
            ILogger<ObtenirLlistarComandesCompraPerProveidorsTabularReqHandler> logger)
            : base(dbCtxWrapperFactory)
        {
            // Any null dependency throws during construction, so the fields are always set once
            // the handler exists.
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = myTrad ?? throw new ArgumentNullException("Trad not injected!");
            _projection = projection ?? throw new ArgumentNullException("Projection not injected!");

            // Handle depends on this assignment: it passes MainHandleDelegate to
            // ExecuteHandlerAsync, which would otherwise have nothing to execute.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(ObtenirLlistarComandesCompraPerProveidorsTabularReqHandler);
        }

        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> Handle(ObtenirLlistarComandesCompraPerProveidorsTabularReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }
        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> MainHandleAsync(ObtenirLlistarComandesCompraPerProveidorsTabularReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            IComandaCompraTabularProj projection = _projection.Create();

            // The projection expression is built per call from the current context, so it is
            // awaited before the query is composed.
            var projectionExpr = await projection.GetToDtoDataAsync(ctx);

            // Each And narrows the result. An order must match all six conditions, and both bounds
            // of the supplier and date ranges are passed through as given.
            Specification<ComandaCompra> spc = new GetComandesCompraPerEmpresaSpc(req.CodiEmpresa);
            spc = spc.And(new GetComandesCompraPerCanalSpc(req.CodiCanal));
            spc = spc.And(new GetComandesCompraPerExerciciSpc(req.CodiExercici));
            spc = spc.And(new GetComandesCompraPerSerieSpc(req.CodiSerie));
            spc = spc.And(new GetComandesCompraEntreProveidorsSpc(req.CodiProveidorIni, req.CodiProveidorFi));
            spc = spc.And(new GetComandesCompraEntreDatesSpc(req.DataIni, req.DataFi));

            // The query stays unexecuted until the caller enumerates it. Ordering by CodiComanda
            // runs on the projected rows.
            var result = ctx.SetAsNoTracking<ComandaCompra>().Where(spc.ToExpression()).Select(projectionExpr).OrderBy(c => c.CodiComanda);

            return await SuccedResponseAsync(result);
        }
        /// <summary>
        /// Translates a database result code by looking up its message key in DbResultsMap and
        /// localizing it. It gives an empty string when there is no localizer.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad != null ? _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult)) : "";

        public override void LogError(System.Exception ex, string message)
        {
            _logger?.LogError(ex, message);
        }

    }
}
