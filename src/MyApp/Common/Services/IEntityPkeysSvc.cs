/*
 * Returns a read-only list of key names for an entity name.
 */
namespace MyApp.Common.Services
{
    public interface IEntityPkeysSvc
    {
        IReadOnlyList<string> GetEntityPkeys(string entityName);
    }
}
