/*
 * Carries filter values for a purchase-order listing by order: company and channel codes, exercise
 * and series, supplier and order-number ranges, a date range and a pending-only switch. The dates
 * default to today, and the other members start at their type defaults, so the references stay
 * null until set.
 */
using System;
using MyApp.Application.Abstractions.Dtos;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Models
{
    public class LlistarComandesCompraPerComandesTabularFilter : IDtoData
    {
        public int CodiEmpresa { get; set; }
        public int CodiCanal { get; set; }
        public ExerciciMinimalRes Exercici { get; set; }
        public SerieMinimalRes Serie { get; set; }
        public ProveidorMinimalRes ProveidorIni { get; set; }
        public ProveidorMinimalRes ProveidorFi { get; set; }
        public int ComandaIni { get; set; }
        public int ComandaFi { get; set; }
        public DateTime DataIni { get; set; } = DateTime.Today;
        public DateTime DataFi { get; set; } = DateTime.Today;
        public bool NomesPendents { get; set; }
    }
}
