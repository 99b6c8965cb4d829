/*
 * Generic store contract that reads, inserts, updates and deletes objects of any type T.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace QUABERIX.Engine.BackTesting
{
    public interface IPersistServiceProvider
    {
        T Last<T>();

        /// <summary>
        /// Predicates are expression trees, so an implementation may inspect or translate them
        /// instead of only invoking them.
        /// </summary>
        T Last<T>(Expression<Func<T, bool>> predicate);

        IEnumerable<T> All<T>();

        IEnumerable<T> Where<T>(Expression<Func<T, bool>> predicate);

        T FirstOrDefault<T>(Expression<Func<T, bool>> predicate);

        void Insert<T>(T item);

        void Update<T>(T item);

        /// <summary>
        /// Deletion matches by predicate, while Update takes the item itself.
        /// </summary>
        void Delete<T>(Expression<Func<T, bool>> predicate);
    }
}
