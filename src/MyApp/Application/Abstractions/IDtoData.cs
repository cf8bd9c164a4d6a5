namespace MyApp.Application.Abstractions.Dtos
{
    /// <summary>
    /// Marks the data objects that a form binds.
    /// </summary>
    public interface IDtoData
    {
    }
}
