/*
 * Holds the exercise and series chosen in the grid's filter. Neither property has a value until
 * the caller assigns one.
 */
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Requests
{
    public class ComandaCompraTabularFilterReq
    {
        public ExerciciMinimalRes Exercici { get; set; } = null!;
        public SerieMinimalRes Serie { get; set; } = null!;
    }
}
