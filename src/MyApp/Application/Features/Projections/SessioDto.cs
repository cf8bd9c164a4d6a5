namespace MyApp.Application.Features.SessioFeatures.Projections
{
    /// <summary>
    /// The signed-in user's working context: company, channel, exercise (a year) and series.
    /// </summary>
    public class SessioDto
    {
        public int CodiEmpresa { get; set; }
        public int CodiCanal { get; set; }
        public int CodiExercici { get; set; }
        public string CodiSerie { get; set; } = "";
    }
}
