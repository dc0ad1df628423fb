using System.Collections.Generic;

namespace Fenratix.Data
{
    /// <summary>
    /// Reads and writes the program's entities; every screen gets the one instance from App.Get.
    /// </summary>
    public interface IDataContext
    {
        IList<T> GetAll<T>();
        T GetById<T>(int id);
        IList<T> GetByCriteria<T>(Query query);
        /// <summary>
        /// Stores a new entity; its generated key is on the entity afterwards.
        /// </summary>
        void Add<T>(T entity);
        void Save<T>(T entity);
        void Delete<T>(T entity);
    }
}
