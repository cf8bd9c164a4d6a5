using Microsoft.EntityFrameworkCore.Metadata;
using MyApp.Common.Services;

namespace MyApp.Application.Infrastructure.Services
{
    /// <summary>
    /// Reads an entity's primary key fields, in key order, from the EF model.
    /// </summary>
    public class EntityPkeysSvc(IModel model) : IEntityPkeysSvc
    {
        public IReadOnlyList<string> GetEntityPkeys(string entityName) =>
            model.GetEntityTypes().Single(e => e.ClrType.Name == entityName).FindPrimaryKey()!.Properties.Select(p => p.Name).ToList();
    }
}
