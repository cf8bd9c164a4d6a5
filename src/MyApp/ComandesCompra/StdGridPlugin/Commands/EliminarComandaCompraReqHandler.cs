/*
 * MediatR handler that deletes a purchase order. Handle runs MainHandleAsync through the base
 * class's ExecuteHandlerAsync at ReadCommitted, which passes in the context and transaction
 * wrappers. Messages are translated, and database result codes are turned into text keys by
 * DbResultsMap.
 */
using System.Data;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Infrastructure;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdGridPlugin.Commands
{
    public class EliminarComandaCompraReqHandler : RequestHandlerBase<EliminarComandaCompraReq, int>, IRequestHandler<EliminarComandaCompraReq, Result<int>>
    {
        private ILogger<EliminarComandaCompraReqHandler> _logger;
        private IStringLocalizer<ComandesCompraTranslation> _myTrad;

        public EliminarComandaCompraReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ComandesCompraTranslation> myTrad,
            ILogger<EliminarComandaCompraReqHandler> logger)
            : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = myTrad ?? throw new ArgumentNullException("Trad not injected!");
            // The delegate is set here, before any Handle call, because Handle passes
            // MainHandleDelegate on to the base.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(EliminarComandaCompraReqHandler);
        }

        public async Task<Result<int>> Handle(EliminarComandaCompraReq req, CancellationToken cancellationToken)
        {
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        /// <summary>
        /// Removes the order with its lines; an order that is not there gives a failed Result.
        /// </summary>
        public async Task<Result<int>> MainHandleAsync(EliminarComandaCompraReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // Linies is included so the order's lines are loaded and tracked together with it
            // before Remove.
            var comanda = await ctx.Set<ComandaCompra>().Include(c => c.Linies).FirstOrDefaultAsync(c => c.KeyDoc == req.KeyDoc, cancellationToken);
            // A missing KeyDoc raises no exception: the Result fails with data 0 and the
            // translated not-found message.
            if (comanda is null) return await Result<int>.FailAsync(0, _myTrad["No s'ha trobat cap registre."]);

            ctx.Set<ComandaCompra>().Remove(comanda);
            await ctx.SaveChangesAsync(cancellationToken);

            // ResultToastModel turns a Result<int> like this one into a toast of its first
            // message.
            return await Result<int>.SuccessAsync(1, _myTrad["Comanda eliminada correctament."]);
        }

        /// <summary>
        /// For example, codes 5 and 6 share one key and any unlisted code gets the generic key,
        /// which _myTrad then localizes.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad != null ? _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult)) : "";

        public override void LogError(System.Exception ex, string message)
        {
            _logger?.LogError(ex, message);
        }
    }
}
