/*
 * Exercise projection for dropdowns; the controllers also use CodiExercici as the calendar year
 * for default dates.
 */
namespace MyApp.Application.Features.ExerciciFeatures.Projections
{
    public record ExerciciMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public int CodiExercici { get; set; }
        public string? NomExercici { get; set; }
    }
}
