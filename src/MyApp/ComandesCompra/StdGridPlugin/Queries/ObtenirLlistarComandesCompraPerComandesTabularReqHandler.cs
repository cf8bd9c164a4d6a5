/*
 * MediatR handler that answers its request with a read-only, deferred query of purchase orders,
 * each projected to a tabular row. Handle forwards the request to the base's ExecuteHandlerAsync
 * at ReadCommitted isolation, together with MainHandleDelegate. The constructor points that
 * delegate at MainHandleAsync, which receives the database context and transaction.
 * MainHandleAsync chains filter specifications, applies them to an untracked set, projects, sorts
 * and wraps the query in a success result. GetTranslation and LogError override base hooks for
 * localized messages and error logging.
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
{    public class ObtenirLlistarComandesCompraPerComandesTabularReqHandler : QueryableRequestHandlerBase<ObtenirLlistarComandesCompraPerComandesTabularReq, ObtenirComandesCompraTabularRes>, IRequestHandler<ObtenirLlistarComandesCompraPerComandesTabularReq, Result<IQueryable<ObtenirComandesCompraTabularRes>>>
    {
        private ILogger<ObtenirLlistarComandesCompraPerComandesTabularReqHandler> _logger;
        private IProjectionFactory<IComandaCompraTabularProj> _projection;
        private IStringLocalizer<ComandesCompraTranslation> _myTrad;

        public ObtenirLlistarComandesCompraPerComandesTabularReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory, 
            IStringLocalizer<ComandesCompraTranslation> myTrad,
            IProjectionFactory<IComandaCompraTabularProj> projection,
            ILogger<ObtenirLlistarComandesCompraPerComandesTabularReqHandler> logger)
            : base(dbCtxWrapperFactory)
        {
            // Construction fails at once if any injected dependency is null, so later members can
            // use these fields without null checks.
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = myTrad ?? throw new ArgumentNullException("Trad not injected!");
            _projection = projection ?? throw new ArgumentNullException("Projection not injected!");

            // This must be assigned before Handle runs, because Handle passes MainHandleDelegate
            // to the base. Without it, the base would receive no delegate to run.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(ObtenirLlistarComandesCompraPerComandesTabularReqHandler);
        }

        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> Handle(ObtenirLlistarComandesCompraPerComandesTabularReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }
        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> MainHandleAsync(ObtenirLlistarComandesCompraPerComandesTabularReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // A fresh projection is created on each call. Its expression is built asynchronously
            // against the current context, so it can depend on that context.
            IComandaCompraTabularProj projection = _projection.Create();

            var projectionExpr = await projection.GetToDtoDataAsync(ctx);

            // Every specification is combined with And, so an order is kept only if it matches the
            // company, channel, fiscal year, series, the supplier range from CodiProveidorIni to
            // CodiProveidorFi, and the date range from DataIni to DataFi.
            Specification<ComandaCompra> spc = new GetComandesCompraPerEmpresaSpc(req.CodiEmpresa);
            spc = spc.And(new GetComandesCompraPerCanalSpc(req.CodiCanal));
            spc = spc.And(new GetComandesCompraPerExerciciSpc(req.CodiExercici));
            spc = spc.And(new GetComandesCompraPerSerieSpc(req.CodiSerie));
            spc = spc.And(new GetComandesCompraEntreProveidorsSpc(req.CodiProveidorIni, req.CodiProveidorFi));
            spc = spc.And(new GetComandesCompraEntreDatesSpc(req.DataIni, req.DataFi));

            // The open-state filter applies only when NomesPendents is true. When it is false,
            // orders in any state pass.
            if (req.NomesPendents)
                spc = spc.And(new GetComandesCompraPerEstatSpc(MyApp.Common.Enums.EstatsDocumentEnum.Obert));          

            // Nothing is sent to the database here. The IQueryable is returned unexecuted,
            // filtered on the entity, projected to the response type, and ordered by CodiComanda
            // so the caller gets a stable order.
            var result = ctx.SetAsNoTracking<ComandaCompra>().Where(spc.ToExpression()).Select(projectionExpr).OrderBy(c => c.CodiComanda);

            return await SuccedResponseAsync(result);
        }
        /// <summary>
        /// Maps a database result code to a message key through DbResultsMap, then localizes that
        /// key. It returns an empty string if no localizer is present.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad != null ? _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult)) : "";

        public override void LogError(System.Exception ex, string message)
        {
            _logger?.LogError(ex, message);
        }

    }
}
