using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;

namespace AltaVel.Infrastructure
{
    /// <summary>
    /// Utiliddes para Datatables
    /// </summary>
    public static class DataTableHelper
    {
        /// <summary>
        /// Convierte un Collection a un DataTable 
        /// </summary>
        /// <typeparam name="T">Nombre del Tipo</typeparam>
        /// <param name="collection">Collection a convertir</param>
        /// <returns>DataTable con el collection</returns>
        public static DataTable ToDataTable<T>(this IEnumerable<T> collection)
        {
            // An empty collection yields a table with columns but no rows.
            DataTable dt = new DataTable("DataTable");
            Type t = typeof(T);
            // Columns come from the properties of the declared type T, so properties found only on
            // derived runtime types are left out.
            PropertyInfo[] pia = t.GetProperties();
            Type ColumnsType;
            //create columns for table
            foreach (PropertyInfo prop in pia)
            {
                ColumnsType = prop.PropertyType;
                // DataColumn rejects Nullable<> types, so an int? property becomes an int column
                // and its nulls stay DBNull.
                if ((ColumnsType.IsGenericType) && (ColumnsType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    //If you will not do it, exeption will be raise, bec’z sqlcommand does not recognized int? and other nullable type
                    ColumnsType = ColumnsType.GetGenericArguments()[0];
                }
                dt.Columns.Add(prop.Name, ColumnsType);
            }
            //Now insert code for rows
            foreach (T item in collection)
            {
                DataRow dr = dt.NewRow();
                dr.BeginEdit();
                foreach (PropertyInfo prop in pia)
                {
                    // A null value is skipped and the cell keeps its default DBNull.Value.
                    if (prop.GetValue(item, null) != null)
                    {
                        dr[prop.Name] = prop.GetValue(item, null);
                    }
                }
                dr.EndEdit();
                dt.Rows.Add(dr);
            }
            return dt;
        }

    }
}
