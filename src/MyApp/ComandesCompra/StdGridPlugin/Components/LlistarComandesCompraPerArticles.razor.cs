using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.ComandesCompra.StdGridPlugin.Controllers;
using MyApp.BlazorServer.Abstractions.ViewControllers;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

public partial class LlistarComandesCompraPerArticles : LlistarComandesCompraPerArticlesBase
{
}
