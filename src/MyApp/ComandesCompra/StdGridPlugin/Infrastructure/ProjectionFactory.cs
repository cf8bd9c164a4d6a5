/*
 * Resolves T from the container on every Create call, so a transient projection is new each time;
 * an unregistered T makes GetRequiredService throw.
 */
using Microsoft.Extensions.DependencyInjection;

namespace MyApp.ComandesCompra.StdGridPlugin.Infrastructure
{
    public interface IProjectionFactory<T>
    {
        T Create();
    }

    public class ProjectionFactory<T>(IServiceProvider serviceProvider) : IProjectionFactory<T> where T : notnull
    {
        public T Create() => serviceProvider.GetRequiredService<T>();
    }
}
