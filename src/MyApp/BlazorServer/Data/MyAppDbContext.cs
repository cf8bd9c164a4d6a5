/*
 * EF Core model for the app's database: purchase orders keyed by KeyDoc with their lines, and
 * reference tables keyed by company plus code. SeedData has the shape of the JSON seed file read
 * at start-up.
 */
using Microsoft.EntityFrameworkCore;
using MyApp.Domain.Entities;

namespace MyApp.BlazorServer.Data
{
    public class MyAppDbContext(DbContextOptions<MyAppDbContext> options) : DbContext(options)
    {
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ComandaCompra>(e =>
            {
                // KeyDoc is the single key that EntityPkeysSvc reports, so the grids' key
                // expression is just KeyDoc.
                e.HasKey(c => c.KeyDoc);
                // Lines point to their order through their own KeyDoc, with no navigation back to
                // the order.
                e.HasMany(c => c.Linies).WithOne().HasForeignKey(l => l.KeyDoc);
            });
            modelBuilder.Entity<Proveidor>().HasKey(p => new { p.CodiEmpresa, p.CodiProveidor });
            modelBuilder.Entity<Article>().HasKey(a => new { a.CodiEmpresa, a.CodiArticle });
            modelBuilder.Entity<Exercici>().HasKey(e => new { e.CodiEmpresa, e.CodiExercici });
            modelBuilder.Entity<Serie>().HasKey(s => new { s.CodiEmpresa, s.CodiSerie });
        }
    }

    public record SeedData(List<Exercici> Exercicis, List<Serie> Series, List<Proveidor> Proveidors, List<Article> Articles, List<ComandaCompra> Comandes);
}
