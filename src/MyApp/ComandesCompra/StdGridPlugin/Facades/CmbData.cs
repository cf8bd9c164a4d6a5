/*
 * Loads the option lists shown in the filter combos. Each list takes one read-only query, limited
 * to one company and sorted by its code. The facades call these methods with the session's company
 * code.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdGridPlugin.Facades
{
    /// <summary>
    /// The lists of a company's exercises, series, suppliers and articles that the filter combos show.
    /// </summary>
    internal static class CmbData
    {
        public static async Task<List<ExerciciMinimalRes>> ExercicisAsync(IDbCtxWrapperFactory factory, int codiEmpresa)
        {
            // Each method opens its own context and disposes it on return. The query is awaited
            // inside the using scope; returning the task without awaiting would dispose the
            // context before the query finishes.
            using var ctx = factory.Create();
            // Rows are projected to the small DTO inside the query, so only the listed columns are
            // read. A company with no rows yields an empty list, not null.
            return await ctx.SetAsNoTracking<Exercici>().Where(e => e.CodiEmpresa == codiEmpresa).OrderBy(e => e.CodiExercici)
                .Select(e => new ExerciciMinimalRes { CodiEmpresa = e.CodiEmpresa, CodiExercici = e.CodiExercici, NomExercici = e.NomExercici }).ToListAsync();
        }

        public static async Task<List<SerieMinimalRes>> SeriesAsync(IDbCtxWrapperFactory factory, int codiEmpresa)
        {
            using var ctx = factory.Create();
            return await ctx.SetAsNoTracking<Serie>().Where(s => s.CodiEmpresa == codiEmpresa).OrderBy(s => s.CodiSerie)
                .Select(s => new SerieMinimalRes { CodiEmpresa = s.CodiEmpresa, CodiSerie = s.CodiSerie, NomSerie = s.NomSerie }).ToListAsync();
        }

        public static async Task<List<ProveidorMinimalRes>> ProveidorsAsync(IDbCtxWrapperFactory factory, int codiEmpresa)
        {
            using var ctx = factory.Create();
            // Supplier codes are strings compared as text, so "10" sorts before "9" in the combo.
            return await ctx.SetAsNoTracking<Proveidor>().Where(p => p.CodiEmpresa == codiEmpresa).OrderBy(p => p.CodiProveidor)
                .Select(p => new ProveidorMinimalRes { CodiEmpresa = p.CodiEmpresa, CodiProveidor = p.CodiProveidor, NomFiscal = p.NomFiscal }).ToListAsync();
        }

        public static async Task<List<ArticleMinimalRes>> ArticlesAsync(IDbCtxWrapperFactory factory, int codiEmpresa)
        {
            using var ctx = factory.Create();
            // Article codes are ordered as text as well; this is the same ordering that the
            // article range in the line report uses.
            return await ctx.SetAsNoTracking<Article>().Where(a => a.CodiEmpresa == codiEmpresa).OrderBy(a => a.CodiArticle)
                .Select(a => new ArticleMinimalRes { CodiEmpresa = a.CodiEmpresa, CodiArticle = a.CodiArticle, NomArticle = a.NomArticle }).ToListAsync();
        }
    }
}
