using System;
using System.IO;
using Fenratix.Data.Mappers;
using Fenratix.Data.SqlCe;
using Microsoft.Data.Sqlite;
using NHibernate;

namespace Fenratix.Tests
{
    /// <summary>
    /// A fresh FenratixDB2.sdf made from AltaVel/FenratixDB2.sql in a folder of its own, and
    /// the session factory the program builds on it.
    /// </summary>
    public sealed class BaseDeDatos : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "fenratix-" + Guid.NewGuid().ToString("N"));
        private readonly ISessionFactory sessionFactory;

        public BaseDeDatos()
        {
            Directory.CreateDirectory(dir);
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(dir, "FenratixDB2.sdf")))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "FenratixDB2.sql"));
                command.ExecuteNonQuery();
            }
            // Built as App.ConfigureContainer builds it.
            string connectionString = @"Data Source='" + dir + "\\FenratixDB2.sdf';Password=DATABASE_PASSWORD_PLACEHOLDER";
            sessionFactory = DataContextBuilder.BuildNHibernateSessionFactory(connectionString);
        }

        /// <summary>
        /// A new context, with a session of its own, so what it reads comes from the file.
        /// </summary>
        public SqlCeContext NuevoContexto()
        {
            return new SqlCeContext(sessionFactory);
        }

        public void Dispose()
        {
            sessionFactory.Dispose();
            SqliteConnection.ClearAllPools();
            Directory.Delete(dir, true);
        }
    }
}
