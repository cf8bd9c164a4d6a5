/*
 * MediatR request for the listing by suppliers. It has the fields of the listing by orders without
 * the flag. The facade fills exercise and series from the session and the supplier and date ranges
 * from the user.
 */
using MediatR;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Requests
{
    public class ObtenirLlistarComandesCompraPerProveidorsTabularReq : IRequest<Result<IQueryable<ObtenirComandesCompraTabularRes>>>
    {
        public int CodiEmpresa { get; set; }
        public int CodiCanal { get; set; }
        public int CodiExercici { get; set; }
        public string CodiSerie { get; set; } = "";
        public string CodiProveidorIni { get; set; } = "";
        public string CodiProveidorFi { get; set; } = "";
        public DateTime DataIni { get; set; }
        public DateTime DataFi { get; set; }
    }
}
