/*
 * Contract for the expression that maps an order to a grid row. It is built against the given
 * context so it can read that context's other sets.
 */
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Projections
{
    public interface IComandaCompraTabularProj
    {
        Task<Expression<Func<ComandaCompra, ObtenirComandesCompraTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
    }
}
