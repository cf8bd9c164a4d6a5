/*
 * Builds the expression that turns a purchase order entity into one grid row. The query handler
 * passes it to Select, so the mapping becomes part of the query instead of being applied to
 * entities already loaded.
 */
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Projections
{
    public class ComandaCompraTabularProj : IComandaCompraTabularProj
    {
        /// <summary>
        /// The supplier's name is read by a subquery on the same context, so each listing stays one query.
        /// </summary>
        public Task<Expression<Func<ComandaCompra, ObtenirComandesCompraTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx)
        {
            var proveidors = ctx.SetAsNoTracking<Proveidor>();
            // NomFiscal is null when no supplier matches both the company and the supplier code,
            // because FirstOrDefault yields the default for a string. ImportTotalAmbMask applies
            // the "N2" format, so 1234.5 becomes "1,234.50" under an English culture.
            Expression<Func<ComandaCompra, ObtenirComandesCompraTabularRes>> expr = c => new ObtenirComandesCompraTabularRes
            {
                KeyDoc = c.KeyDoc,
                Id = c.Id,
                CodiComanda = c.CodiComanda,
                Data = c.Data,
                Estat = c.Estat,
                CodiMagatzem = c.CodiMagatzem,
                CodiProveidor = c.CodiProveidor,
                NomFiscal = proveidors.Where(p => p.CodiEmpresa == c.CodiEmpresa && p.CodiProveidor == c.CodiProveidor).Select(p => p.NomFiscal).FirstOrDefault(),
                Referencia = c.Referencia,
                ImportTotalAmbMask = c.ImportTotal.ToString("N2"),
                CodiMoneda = c.CodiMoneda
            };
            // Nothing here is awaited, so the finished expression is wrapped in a completed task
            // to match the asynchronous signature.
            return Task.FromResult(expr);
        }
    }
}
