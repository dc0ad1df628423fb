using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace Fenratix.Data.SqlCe
{
    /// <summary>
    /// IDataContext over one NHibernate session from the given factory, kept open for the life of
    /// the context so that references of loaded entities can still be read; each call runs in its
    /// own transaction.
    /// </summary>
    public class SqlCeContext : IDataContext
    {
        private readonly ISession session;

        public SqlCeContext(ISessionFactory sessionFactory)
        {
            session = sessionFactory.OpenSession();
        }

        public IList<T> GetAll<T>()
        {
            return GetByCriteria<T>(new Query());
        }

        public T GetById<T>(int id)
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                T entity = session.Get<T>(id);
                transaction.Commit();
                return entity;
            }
        }

        public IList<T> GetByCriteria<T>(Query query)
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ICriteria criteria = session.CreateCriteria(typeof(T));
                // Every operator is equality; a path such as "Paciente.ID" names the key of a
                // referenced entity, which NHibernate reads from the foreign key column.
                foreach (Criteria condition in query.Criteria)
                    criteria.Add(Restrictions.Eq(condition.PropertyName, condition.Value));
                IList<T> result = criteria.List<T>();
                transaction.Commit();
                return result;
            }
        }

        public void Add<T>(T entity)
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                session.Save(entity);
                transaction.Commit();
            }
        }

        public void Save<T>(T entity)
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                session.SaveOrUpdate(entity);
                transaction.Commit();
            }
        }

        public void Delete<T>(T entity)
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                session.Delete(entity);
                transaction.Commit();
            }
        }
    }
}
