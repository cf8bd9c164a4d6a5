/*
 * Registers the purchase order grid plug-in's services in one chained call, so a host adds the
 * whole set through AddComandesCompraStdGridPlugin.
 */
using Microsoft.Extensions.DependencyInjection;
using MyApp.ComandesCompra.StdGridPlugin.Components;
using MyApp.ComandesCompra.StdGridPlugin.Controllers;
using MyApp.ComandesCompra.StdGridPlugin.Data.Projections;
using MyApp.ComandesCompra.StdGridPlugin.Facades;

namespace MyApp.ComandesCompra.StdGridPlugin.Infrastructure
{
    /// <summary>
    /// Controllers, facades and projections are transient, so each resolution builds new instances.
    /// The open generic registration serves any IProjectionFactory&lt;T&gt;, but T itself must be
    /// registered, as IComandaCompraTabularProj is here. ComandaCompraGridEstatPagina is scoped, so
    /// one instance is shared within a scope.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// The plug-in's controllers, facades and projections; its request handlers are registered with MediatR.
        /// </summary>
        public static IServiceCollection AddComandesCompraStdGridPlugin(this IServiceCollection services) => services
            .AddTransient<IComandaCompraGridController, ComandaCompraGridController>()
            .AddTransient<ILlistarComandaCompraPerComandesController, LlistarComandaCompraPerComandesController>()
            .AddTransient<ILlistarComandaCompraPerProveidorsController, LlistarComandaCompraPerProveidorsController>()
            .AddTransient<ILlistarComandaCompraPerArticlesController, LlistarComandaCompraPerArticlesController>()
            .AddTransient<IComandaCompraGridFacade, ComandaCompraGridFacade>()
            .AddTransient<ILlistarComandesCompraPerComandesFacade, LlistarComandesCompraPerComandesFacade>()
            .AddTransient<ILlistarComandesCompraPerProveidorsFacade, LlistarComandesCompraPerProveidorsFacade>()
            .AddTransient<ILlistarComandesCompraPerArticlesFacade, LlistarComandesCompraPerArticlesFacade>()
            .AddTransient(typeof(IProjectionFactory<>), typeof(ProjectionFactory<>))
            .AddTransient<IComandaCompraTabularProj, ComandaCompraTabularProj>()
            .AddScoped<ComandaCompraGridEstatPagina>();
    }
}
