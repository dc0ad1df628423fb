namespace Fenratix.Data
{
    /// <summary>
    /// One condition of a query: a property path (it may name a property of a referenced entity,
    /// as in "Paciente.ID"), a value and how they compare.
    /// </summary>
    public class Criteria
    {
        public Criteria(string propertyName, object value)
            : this(propertyName, value, CriteriaOperator.Equal)
        {
        }

        public Criteria(string propertyName, object value, CriteriaOperator criteriaOperator)
        {
            PropertyName = propertyName;
            Value = value;
            Operator = criteriaOperator;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public CriteriaOperator Operator { get; private set; }
    }
}
