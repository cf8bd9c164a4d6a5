// Stand-in for Dotnetsvcs.DbCtx: a database context wrapper that hands on to an EF Core DbContext.
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Dotnetsvcs.DbCtx.Abstractions
{
    public interface IDbCtxWrapperFactory
    {
        IDbCtxWrapper Create();
    }

    public interface IDbCtxWrapper : IDisposable
    {
        IQueryable<T> SetAsNoTracking<T>() where T : class;
        DbSet<T> Set<T>() where T : class;
        Task<int> SaveChangesAsync(CancellationToken cancellationToken);
        Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken);
    }
}

namespace Dotnetsvcs.DbCtx.Abstractions.Transactions
{
    public interface ITxWrapper : IAsyncDisposable
    {
        Task CommitAsync(CancellationToken cancellationToken);
    }
}

namespace Dotnetsvcs.DbCtx
{
    public class DbCtxWrapperFactory(Func<DbContext> createDbContext) : IDbCtxWrapperFactory
    {
        public IDbCtxWrapper Create() => new DbCtxWrapper(createDbContext());
    }

    public class DbCtxWrapper(DbContext db) : IDbCtxWrapper
    {
        public IQueryable<T> SetAsNoTracking<T>() where T : class => db.Set<T>().AsNoTracking();
        public DbSet<T> Set<T>() where T : class => db.Set<T>();
        public Task<int> SaveChangesAsync(CancellationToken cancellationToken) => db.SaveChangesAsync(cancellationToken);

        public async Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken) =>
            new TxWrapper(await db.Database.BeginTransactionAsync(isolationLevel, cancellationToken));

        public void Dispose() => db.Dispose();
    }

    public class TxWrapper(IDbContextTransaction tx) : ITxWrapper
    {
        public Task CommitAsync(CancellationToken cancellationToken) => tx.CommitAsync(cancellationToken);
        public ValueTask DisposeAsync() => tx.DisposeAsync();
    }
}
