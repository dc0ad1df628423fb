namespace Fenratix.Data
{
    /// <summary>
    /// How a criteria compares its property with its value. The callers spell equality four
    /// ways; all of them are the one operator.
    /// </summary>
    public enum CriteriaOperator
    {
        Equal = 0,
        Equals = Equal,
        EqualTo = Equal,
        IsEqual = Equal
    }
}
