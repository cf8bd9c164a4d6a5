/*
 * Runs a handler's delegate against a new database context inside a transaction at the isolation
 * level given. A succeeded result commits, while a failed one returns uncommitted and the
 * transaction is disposed on leaving. A DbException, thrown directly or as the inner exception, is
 * logged under MethodInvoker and becomes a failed result carrying the subclass's translated
 * message. The queryable subclass wraps a deferred query as a success.
 */
using System.Data;
using System.Data.Common;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdGridPlugin.Infrastructure
{
    /// <summary>
    /// Runs a handler's delegate inside a transaction at the isolation level asked; a database error becomes a
    /// failed Result with the translated message.
    /// </summary>
    public abstract class RequestHandlerBase<TReq, TData>(IDbCtxWrapperFactory dbCtxWrapperFactory)
    {
        protected Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> MainHandleDelegate { get; set; } = null!;
        protected string MethodInvoker { get; set; } = "";

        public async Task<Result<TData>> ExecuteHandlerAsync(TReq req, IsolationLevel isolationLevel,
            Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> handle, CancellationToken cancellationToken)
        {
            // The context is not disposed here: a queryable result is enumerated by the caller afterwards.
            var ctx = dbCtxWrapperFactory.Create();
            // Any other exception, or one whose database error lies deeper than one inner level,
            // is not caught and reaches the caller.
            try
            {
                await using var tx = await ctx.BeginTransactionAsync(isolationLevel, cancellationToken);
                var result = await handle(req, ctx, tx, cancellationToken);
                if (result.Succeeded) await tx.CommitAsync(cancellationToken);
                return result;
            }
            catch (Exception ex) when ((ex as DbException ?? ex.InnerException as DbException) is DbException dbEx)
            {
                LogError(ex, MethodInvoker);
                // Data is left default, and the database error code picks the message through
                // GetTranslation.
                return await Result<TData>.FailAsync(default!, GetTranslation(dbEx.ErrorCode));
            }
        }

        public abstract string GetTranslation(int dbResult);

        public abstract void LogError(Exception ex, string message);
    }

    public abstract class QueryableRequestHandlerBase<TReq, TRes>(IDbCtxWrapperFactory dbCtxWrapperFactory)
        : RequestHandlerBase<TReq, IQueryable<TRes>>(dbCtxWrapperFactory)
    {
        protected Task<Result<IQueryable<TRes>>> SuccedResponseAsync(IQueryable<TRes> result) => Result<IQueryable<TRes>>.SuccessAsync(result);
    }
}
