/*
 * Holds a supplier range and a date range for a purchase-order listing by supplier. The supplier
 * bounds start null, and both dates default to today.
 */
using System;
using MyApp.Application.Abstractions.Dtos;
using MyApp.Application.Features.ProveidorFeatures.Projections;

namespace MyApp.ComandesCompra.StdGridPlugin.Data.Models
{
    public class LlistarComandesCompraPerProveidorsTabularFilter : IDtoData
    {
        public ProveidorMinimalRes ProveidorIni { get; set; }
        public ProveidorMinimalRes ProveidorFi { get; set; }
        public DateTime DataIni { get; set; } = DateTime.Today;
        public DateTime DataFi { get; set; } = DateTime.Today;
    }
}
