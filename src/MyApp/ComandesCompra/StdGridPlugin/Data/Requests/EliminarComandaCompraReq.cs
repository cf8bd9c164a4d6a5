/*
 * MediatR request naming one order by KeyDoc; it is answered with a Result<int>.
 */
using MediatR;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Requests
{
    public class EliminarComandaCompraReq : IRequest<Result<int>>
    {
        public int KeyDoc { get; set; }
    }
}
