// Stand-in for the domain-services framework's Entity Framework part (System.ServiceModel.DomainServices.EntityFramework).
using System.Data.Entity.Core.Objects;
using System.ServiceModel.DomainServices.Server;

namespace System.ServiceModel.DomainServices.EntityFramework
{
    public abstract class LinqToEntitiesDomainService<TContext> : DomainService where TContext : ObjectContext, new()
    {
        private TContext _objectContext;

        protected TContext ObjectContext
        {
            get { return _objectContext ?? (_objectContext = new TContext()); }
        }

        protected override bool PersistChangeSet()
        {
            // This stub calls SaveChanges without handling concurrency conflicts, whereas the
            // library catches them and reports them as change-set conflicts.
            ObjectContext.SaveChanges();
            return true;
        }

        public override void Dispose()
        {
            if (_objectContext != null)
            {
                _objectContext.Dispose();
            }
        }
    }

    public static class ObjectContextExtensions
    {
        // Attaches the original values, then marks the members whose current values differ as modified.
        public static void AttachAsModified<T>(this ObjectSet<T> objectSet, T current, T original) where T : class
        {
            objectSet.Attach(original);
            objectSet.ApplyCurrentValues(current);
        }
    }
}
