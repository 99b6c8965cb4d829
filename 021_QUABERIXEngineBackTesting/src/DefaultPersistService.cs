/*
 * Stores and queries objects in an encrypted LiteDB file, with one collection per type T. The
 * constructor finds the folder from the "iuvdb" config value, or "db" when that is empty, under
 * the application base directory, and creates the folder if it is missing. It then builds the
 * connection string and opens the database once, so a bad path or password fails at construction.
 * After that, each method opens its own LiteDatabase, runs one operation and disposes it, so no
 * connection stays open between calls. Because of this, query results are turned into lists before
 * the database closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LiteDB;
using QUABERIX.Core;
using System.IO;

namespace QUABERIX.Engine.BackTesting
{
    public class DefaultPersistService : IPersistServiceProvider,IDisposable
    {
        private string ConnectionString;
        private bool disposed = false;
        public DefaultPersistService(string fileName = "persist")
        {

            //默认文件存放路径

            var defaultLiteDbDir = QuaberixContext.GetConfig("iuvdb");
            if (string.IsNullOrEmpty(defaultLiteDbDir))
            {
                defaultLiteDbDir = "db";
            }
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, defaultLiteDbDir);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // With the default arguments this gives <base>/db/persist.quaberix_persist_db.
            var dbpath = Path.Combine(path, $"{fileName}.quaberix_persist_db");

            ConnectionString = $@"filename={dbpath};connection=direct;password=DB_PASSWORD_PLACEHOLDER";

            using (LiteDatabase database = new LiteDatabase(ConnectionString)) {
                database.GetCollectionNames();
            }
        }

        public IEnumerable<T> All<T>()
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                // ToList reads every document while the database is still open; a lazy result
                // would be read only after the using block has disposed it.
                return db.GetCollection<T>().FindAll().ToList();
            }
        }

        public T Last<T>()
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                // Query.All with order -1 is descending, so this returns the last document in index
                // order; null or default when the collection is empty.
                return db.GetCollection<T>().Find(Query.All(-1), 0, 1).SingleOrDefault();
            }
        }

        public T Last<T>(Expression<Func<T, bool>> predicate)
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                // Takes the last match in stored order; default when nothing matches.
                return db.GetCollection<T>().Find(predicate, 0, int.MaxValue).LastOrDefault();
            }
        }

        public IEnumerable<T> Where<T>(Expression<Func<T, bool>> predicate)
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                // A skip of 0 and a limit of int.MaxValue return every match, as a list for the
                // same reason as in All.
                return db.GetCollection<T>().Find(predicate, 0, int.MaxValue).ToList();
            }
        }

        public T FirstOrDefault<T>(Expression<Func<T, bool>> predicate)
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                // Returns the first match, or the default for T when nothing matches.
                return db.GetCollection<T>().FindOne(predicate);
            }
        }


        public void Insert<T>(T item)
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                db.GetCollection<T>().Insert(item);
            }
        }

        public void Update<T>(T item)
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                // LiteDB matches the document by its id, so the item must already carry the id it
                // was stored with.
                db.GetCollection<T>().Update(item);
            }
        }

        public void Delete<T>(Expression<Func<T, bool>> predicate)
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                // Removes every document that matches, and none when nothing does.
                db.GetCollection<T>().DeleteMany(predicate);
            }
        }


        public void Dispose()
        {
            // No handle is held between calls, so Dispose only records the flag.
            if (!disposed)
            {
                disposed = true;
            }
        }
    }
}
