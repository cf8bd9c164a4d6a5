/*
 * Company code, exercise code and name; the name defaults to empty.
 */
namespace MyApp.Domain.Entities
{
    public class Exercici
    {
        public int CodiEmpresa { get; set; }
        public int CodiExercici { get; set; }
        public string NomExercici { get; set; } = "";
    }
}
