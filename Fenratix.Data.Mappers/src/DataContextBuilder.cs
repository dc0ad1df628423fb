/*
 * Builds NHibernate session factories for a SQL Server Compact 4.0 database from a connection
 * string, registering every mapper in this assembly; the two builders differ only in connection
 * release and current-session tracking.
 */
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Context;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;

namespace Fenratix.Data.Mappers
{
	public class DataContextBuilder
	{
		private static Configuration _configuration;

		/// <summary>
		/// Keeps each session's connection open until the session closes (on_close) and binds the
		/// current session per thread via ThreadLocalSessionContext.
		/// </summary>
		public static ISessionFactory BuildNHibernateSessionFactory(string fileNameConnection)
		{
			return Fluently.Configure()
				.Database(MsSqlCeConfiguration.MsSqlCe40
					.Dialect<NHibernate.Dialect.MsSqlCe40Dialect>()
					.ConnectionString(fileNameConnection)
					.Driver<ImageSqlServerCeDriver>()
					)
				.Mappings(m => m.FluentMappings.AddFromAssemblyOf<AlimentoMapper>())
				.ExposeConfiguration(x => x.SetProperty("connection.release_mode", "on_close"))					
				.CurrentSessionContext<ThreadLocalSessionContext>()
				.BuildSessionFactory();
		}

		/// <summary>
		/// Console variant: the current session is stored in a thread-static slot, set both by
		/// property and by CurrentSessionContext.
		/// </summary>
		public static ISessionFactory BuildNHibernateSessionFactoryConsole(string fileNameConnection)
		{
			return Fluently.Configure()
				.Database(MsSqlCeConfiguration.MsSqlCe40
					.Dialect<NHibernate.Dialect.MsSqlCe40Dialect>()
					.ConnectionString(fileNameConnection)
					.Driver<ImageSqlServerCeDriver>()
					)
				.Mappings(m => m.FluentMappings.AddFromAssemblyOf<AlimentoMapper>())
				.ExposeConfiguration(x => x.SetProperty("current_session_context_class", "thread_static"))
				.CurrentSessionContext<ThreadStaticSessionContext>()
				.BuildSessionFactory();
		}
	}
}
