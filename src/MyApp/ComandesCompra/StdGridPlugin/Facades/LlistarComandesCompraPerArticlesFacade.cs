/*
 * Serves the listing of purchase orders by article. The grid rows come through MediatR, built from
 * the session's company, channel, exercise and series plus the article and date ranges. The
 * article combo, the report-type combo and the order lines for the line report are read here. The
 * combo lists and the lines come straight from fresh database contexts. The caller passes the
 * KeyDoc values of the orders it selected together with the same article bounds, so the line
 * report covers only those orders.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdGridPlugin.Facades
{
    public interface ILlistarComandesCompraPerArticlesFacade
    {
        Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(string codiArticleIni, string codiArticleFi, DateTime dataIni, DateTime dataFi);
        Task<IEnumerable<ArticleMinimalRes>> ArticleCmbDataAsync();
        Task<List<ReportsComandaCompraPerArticleWrapper>> TipusReportsEnumCmbDataAsync();
        Task<List<ObtenirLiniesComandesCompraRes>> LiniesComandesAsync(IEnumerable<int> keyDocs, string codiArticleIni, string codiArticleFi);
    }

    public class LlistarComandesCompraPerArticlesFacade : ILlistarComandesCompraPerArticlesFacade
    {
        private readonly IMediator _mediator;
        private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
        private readonly ISessioInfoService _sessioInfoService;
        /// <summary>
        /// Used only to translate the report-type labels.
        /// </summary>
        private readonly IStringLocalizer<ComandesCompraTranslation> _trad;

        public LlistarComandesCompraPerArticlesFacade(IMediator mediator, IDbCtxWrapperFactory dbCtxWrapperFactory, ISessioInfoService sessioInfoService,
                                                      IStringLocalizer<ComandesCompraTranslation> trad)
        {
            _mediator = mediator ?? throw new ArgumentNullException("Mediator not ijected");
            _dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not ijected");
            _sessioInfoService = sessioInfoService ?? throw new ArgumentNullException("SessioInfoService not ijected");
            _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
        }

        /// <summary>
        /// Exercise and series come from the session here, not from a filter, so the listing
        /// follows the session's current selection.
        /// </summary>
        public async Task<IQueryable<ObtenirComandesCompraTabularRes>> LoadDataSourceAsync(string codiArticleIni, string codiArticleFi, DateTime dataIni, DateTime dataFi)
        {
            var sessio = _sessioInfoService.GetSessio();
            var result = await _mediator.Send(new ObtenirLlistarComandesCompraPerArticlesTabularReq
            {
                CodiEmpresa = sessio.CodiEmpresa,
                CodiCanal = sessio.CodiCanal,
                CodiExercici = sessio.CodiExercici,
                CodiSerie = sessio.CodiSerie,
                CodiArticleIni = codiArticleIni,
                CodiArticleFi = codiArticleFi,
                DataIni = dataIni,
                DataFi = dataFi
            });
            // Only Data is returned; the result's other members are dropped.
            return result.Data!;
        }

        /// <summary>
        /// Awaited because Task&lt;List&lt;T&gt;&gt; cannot be returned as
        /// Task&lt;IEnumerable&lt;T&gt;&gt;; the list itself converts implicitly.
        /// </summary>
        public async Task<IEnumerable<ArticleMinimalRes>> ArticleCmbDataAsync() => await CmbData.ArticlesAsync(_dbCtxWrapperFactory, _sessioInfoService.GetSessio().CodiEmpresa);

        /// <summary>
        /// Builds one entry per value of the report enum, in the order Enum.GetValues returns them.
        /// Comandes gets the selected-orders label and every other value gets the article-lines
        /// label, each looked up through the localizer.
        /// </summary>
        public Task<List<ReportsComandaCompraPerArticleWrapper>> TipusReportsEnumCmbDataAsync() => Task.FromResult(Enum.GetValues<ReportsComandaCompraPerArticleEnum>()
            .Select(e => new ReportsComandaCompraPerArticleWrapper
            {
                Value = e,
                DisplayName = _trad[e == ReportsComandaCompraPerArticleEnum.Comandes ? "Comandes seleccionades" : "Línies dels articles"]
            }).ToList());

        /// <summary>
        /// The lines of the given orders whose article is in the range, both bounds included.
        /// </summary>
        public async Task<List<ObtenirLiniesComandesCompraRes>> LiniesComandesAsync(IEnumerable<int> keyDocs, string codiArticleIni, string codiArticleFi)
        {
            // A context of its own, disposed after the awaited query completes.
            using var ctx = _dbCtxWrapperFactory.Create();
            // Each order is joined with its lines, and keyDocs is used in Contains, so an empty
            // set yields an empty list. Article codes are compared as text against both bounds.
            // With bounds "A" and "C", the codes "A", "B5" and "C" pass but "C1" fails, since it
            // sorts after "C". Ordering by order number and then article keeps each order's lines
            // together.
            return await (from c in ctx.SetAsNoTracking<ComandaCompra>()
                          from l in c.Linies
                          where keyDocs.Contains(c.KeyDoc) && string.Compare(l.CodiArticle, codiArticleIni) >= 0 && string.Compare(l.CodiArticle, codiArticleFi) <= 0
                          orderby c.CodiComanda, l.CodiArticle
                          select new ObtenirLiniesComandesCompraRes(c.CodiComanda, l.CodiArticle, l.Descripcio, l.Quantitat, l.Preu, l.Import)).ToListAsync();
        }
    }
}
