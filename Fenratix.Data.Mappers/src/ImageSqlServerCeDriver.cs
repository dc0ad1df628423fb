/*
 * Extends the SQL Server CE driver so that binary parameters are sent with the Image type.
 */
using System.Data;
using System.Data.Common;
using NHibernate.Driver;
using NHibernate.SqlTypes;

namespace Fenratix.Data.Mappers
{
    public class ImageSqlServerCeDriver : SqlServerCeDriver
    {
        protected override void InitializeParameter(DbParameter dbParam, string name, SqlType sqlType)
        {
            // The base call runs first and the Image type is set afterwards, so that the type
            // chosen by the base call does not overwrite it.
            base.InitializeParameter(dbParam, name, sqlType);

            if (sqlType is BinarySqlType)
            {
                // Reflection is used because DbParameter has no SqlDbType member.
                var propertyInfo = dbParam.GetType().GetProperty("SqlDbType");
                propertyInfo.SetValue(dbParam, SqlDbType.Image, null);
            }
        }
    }
}
