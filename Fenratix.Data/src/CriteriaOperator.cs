namespace Fenratix.Data
{
    /// <summary>
    /// How a criteria compares its property with its value.
    /// </summary>
    public enum CriteriaOperator
    {
        Equal = 0
    }
}
