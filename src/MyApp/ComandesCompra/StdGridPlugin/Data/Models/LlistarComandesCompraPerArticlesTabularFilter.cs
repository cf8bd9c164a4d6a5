/*
 * Holds the article range and date range for the per-article purchase-order listing; both dates
 * default to today when no value is given.
 */
using System;
using MyApp.Application.Abstractions.Dtos;
using MyApp.Application.Features.ArticleFeatures.Projections;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Models
{
    public class LlistarComandesCompraPerArticlesTabularFilter : IDtoData
    {
        public ArticleMinimalRes ArticleIni { get; set; }
        public ArticleMinimalRes ArticleFi { get; set; }
        public DateTime DataIni { get; set; } = DateTime.Today;
        public DateTime DataFi { get; set; } = DateTime.Today;
    }
}
