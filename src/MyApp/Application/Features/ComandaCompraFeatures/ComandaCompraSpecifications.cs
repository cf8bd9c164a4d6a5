/*
 * Single-field rules over purchase orders, each a Specification whose expression stays
 * translatable by a query, meant to be joined with And into one filter. The equality rules test
 * one column against a value given to the constructor, and the range rules keep both bounds
 * inclusive.
 */
using System.Linq.Expressions;
using MyApp.Application.Abstractions.Specifications;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;

namespace MyApp.Application.Features.ComandaCompraFeatures.Specifications
{
    public class GetComandesCompraPerEmpresaSpc(int codiEmpresa) : Specification<ComandaCompra>
    {
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.CodiEmpresa == codiEmpresa;
    }

    public class GetComandesCompraPerCanalSpc(int codiCanal) : Specification<ComandaCompra>
    {
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.CodiCanal == codiCanal;
    }

    public class GetComandesCompraPerExerciciSpc(int codiExercici) : Specification<ComandaCompra>
    {
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.CodiExercici == codiExercici;
    }

    public class GetComandesCompraPerSerieSpc(string codiSerie) : Specification<ComandaCompra>
    {
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.CodiSerie == codiSerie;
    }

    /// <summary>
    /// Matches one exact EstatsDocumentEnum value, not a set or range of states.
    /// </summary>
    public class GetComandesCompraPerEstatSpc(EstatsDocumentEnum estat) : Specification<ComandaCompra>
    {
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.Estat == estat;
    }

    /// <summary>
    /// Both bounds are included.
    /// </summary>
    public class GetComandesCompraEntreProveidorsSpc(string codiProveidorIni, string codiProveidorFi) : Specification<ComandaCompra>
    {
        /// <summary>
        /// Range test by string.Compare. With bounds "P001" and "P010", supplier "P005" passes: it
        /// compares at or after the first and at or before the second. An empty start bound sets no
        /// lower limit.
        /// </summary>
        public override Expression<Func<ComandaCompra, bool>> ToExpression() =>
            c => string.Compare(c.CodiProveidor, codiProveidorIni) >= 0 && string.Compare(c.CodiProveidor, codiProveidorFi) <= 0;
    }

    /// <summary>
    /// Both bounds are included.
    /// </summary>
    public class GetComandesCompraEntreDatesSpc(DateTime dataIni, DateTime dataFi) : Specification<ComandaCompra>
    {
        /// <summary>
        /// Compares whole DateTime values, so the time part of Data and of both bounds counts.
        /// </summary>
        public override Expression<Func<ComandaCompra, bool>> ToExpression() => c => c.Data >= dataIni && c.Data <= dataFi;
    }

    /// <summary>
    /// The orders with at least one line whose article is in the range, both bounds included.
    /// </summary>
    public class GetComandesCompraEntreArticlesSpc(string codiArticleIni, string codiArticleFi) : Specification<ComandaCompra>
    {
        /// <summary>
        /// Tests the order's lines, not the order. An order is returned once however many of its
        /// lines fall in the range, and an order without lines never matches.
        /// </summary>
        public override Expression<Func<ComandaCompra, bool>> ToExpression() =>
            c => c.Linies.Any(l => string.Compare(l.CodiArticle, codiArticleIni) >= 0 && string.Compare(l.CodiArticle, codiArticleFi) <= 0);
    }
}
