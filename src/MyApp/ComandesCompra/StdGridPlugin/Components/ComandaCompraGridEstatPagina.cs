using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

/// <summary>
/// The order grid's filter, kept for the session while the user is on the order form.
/// </summary>
public class ComandaCompraGridEstatPagina
{
    public ExerciciMinimalRes? Exercici { get; set; }
    public SerieMinimalRes? Serie { get; set; }
}
