/*
 * MediatR request for the listing by articles. The facade fills company, channel, exercise and
 * series from the session. The article code range and the date range come from the user. It is
 * answered with a queryable of grid rows.
 */
using MediatR;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Requests
{
    public class ObtenirLlistarComandesCompraPerArticlesTabularReq : IRequest<Result<IQueryable<ObtenirComandesCompraTabularRes>>>
    {
        public int CodiEmpresa { get; set; }
        public int CodiCanal { get; set; }
        public int CodiExercici { get; set; }
        public string CodiSerie { get; set; } = "";
        public string CodiArticleIni { get; set; } = "";
        public string CodiArticleFi { get; set; } = "";
        public DateTime DataIni { get; set; }
        public DateTime DataFi { get; set; }
    }
}
