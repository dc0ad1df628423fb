namespace AltaVel.Infrastructure
{
    using System;
    using System.Collections.Generic;

    using Fenratix.Domain;
    using Fenratix.Data;

    /// <summary>
    /// Clase que contiene metodos que construyen queres no presentes en la interfaz de Data.
    /// </summary>
    public static class QueryHelper
    {
        /// <summary>
        /// Permite buscar si existe una consulta en una fecha dada.
        /// </summary>
        /// <typeparam name="T">Entidad de dominio</typeparam>
        /// <param name="fieldName">Nombre del campo en la base de datos</param>
        /// <param name="dateTime">Fecha que sera el criterio en la consulta</param>
        /// <param name="fieldPacientIdName">Nombre del campo ID en la base de datos</param>
        /// <param name="isRemminder"> This this object is to check if remmidner</param>
        /// <param name="isDiet"> Indiate if this object is diet.</param>
        /// <returns>Un boolean si retorna true significa que existe y si retorna false significa que no</returns>
        public static bool ValidateIfExistAConsultInDateTime<T>(string fieldName, DateTime dateTime, string fieldPacientIdName, int pacientId, bool isRemminder = false, bool isDiet = false) where T : class, new()
        {
            var query = new Query();
            query.Criteria.Add(new Criteria(fieldName, dateTime, CriteriaOperator.Equal));
            query.Criteria.Add(new Criteria(fieldPacientIdName, pacientId, CriteriaOperator.Equal));

            if (isRemminder)
            {
                query.Criteria.Add(new Criteria("Tipo", "Recordatorio", CriteriaOperator.Equal));
            }

            if (isDiet)
            {
                query.Criteria.Add(new Criteria("Tipo", "Dieta", CriteriaOperator.Equal));
            }

            // Every matching row is loaded only to count them.
            IList<T> tipoDatos = App.Get<IDataContext>().GetByCriteria<T>(query);

            if (tipoDatos.Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}
