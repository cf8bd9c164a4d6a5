/*
 * MediatR request for the main grid's orders, filtered by company, channel, exercise and series.
 * The handler answers with a deferred query of grid rows.
 */
using MediatR;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Requests
{
    public class ObtenirComandesCompraTabularReq : IRequest<Result<IQueryable<ObtenirComandesCompraTabularRes>>>
    {
        public int CodiEmpresa { get; set; }
        public int CodiCanal { get; set; }
        public int CodiExercici { get; set; }
        public string CodiSerie { get; set; } = "";
    }
}
