/*
 * Answers ObtenirComandesCompraTabularReq. Handle passes MainHandleAsync to the base class's
 * ExecuteHandlerAsync with ReadCommitted isolation, and the delegate receives a context and a
 * transaction. MainHandleAsync combines the company, channel, exercise and series specifications
 * and filters the orders with them. It projects each order to a grid row and sorts by order
 * number. It returns the composed query without running it. GetTranslation and LogError are the
 * overrides through which the base class turns database result codes into localized messages and
 * reports exceptions.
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
    public class ObtenirComandesCompraTabularReqHandler : QueryableRequestHandlerBase<ObtenirComandesCompraTabularReq, ObtenirComandesCompraTabularRes>, IRequestHandler<ObtenirComandesCompraTabularReq, Result<IQueryable<ObtenirComandesCompraTabularRes>>>
    {
        private ILogger<ObtenirComandesCompraTabularReqHandler> _logger;
        private IProjectionFactory<IComandaCompraTabularProj> _projection;
        private IStringLocalizer<ComandesCompraTranslation> _myTrad;

        public ObtenirComandesCompraTabularReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ComandesCompraTranslation> myTrad,
            IProjectionFactory<IComandaCompraTabularProj> projection,
            ILogger<ObtenirComandesCompraTabularReqHandler> logger)
            : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = myTrad ?? throw new ArgumentNullException("Trad not injected!");
            _projection = projection ?? throw new ArgumentNullException("Projection not injected!");
            // Handle passes this delegate on, so it must be assigned here before any request
            // arrives; MethodInvoker is set for the base class alongside it.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(ObtenirComandesCompraTabularReqHandler);
        }

        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> Handle(ObtenirComandesCompraTabularReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        /// <summary>
        /// The orders of the company, channel, exercise and series, as a deferred query.
        /// </summary>
        public async Task<Result<IQueryable<ObtenirComandesCompraTabularRes>>> MainHandleAsync(ObtenirComandesCompraTabularReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // A projection is resolved per request and built against this request's context, so
            // the supplier subquery uses the same context as the main query.
            var projectionExpr = await _projection.Create().GetToDtoDataAsync(ctx);

            // The four specifications are joined with And, so an order must match all of them. For
            // company 1, channel 2, exercise 3 and series "A", only orders with all four values
            // remain.
            Specification<ComandaCompra> spc = new GetComandesCompraPerEmpresaSpc(req.CodiEmpresa);
            spc = spc.And(new GetComandesCompraPerCanalSpc(req.CodiCanal));
            spc = spc.And(new GetComandesCompraPerExerciciSpc(req.CodiExercici));
            spc = spc.And(new GetComandesCompraPerSerieSpc(req.CodiSerie));

            // Filter, projection and ordering only compose the query; nothing runs until the
            // caller enumerates it.
            var result = ctx.SetAsNoTracking<ComandaCompra>().Where(spc.ToExpression()).Select(projectionExpr).OrderBy(c => c.CodiComanda);

            return await SuccedResponseAsync(result);
        }

        /// <summary>
        /// Maps a database result code to a message key and localizes it; returns an empty string
        /// when no localizer is present.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad != null ? _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult)) : "";

        public override void LogError(System.Exception ex, string message)
        {
            // Writes the exception and message through the injected logger; nothing is logged if
            // the logger is null.
            _logger?.LogError(ex, message);
        }
    }
}
