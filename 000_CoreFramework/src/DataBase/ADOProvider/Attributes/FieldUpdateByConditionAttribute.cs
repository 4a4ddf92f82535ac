namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A column written by an update of the whole row only when Condition holds for the model being saved.
    /// </summary>
    public abstract class FieldUpdateByConditionAttribute : FieldAttribute
    {
        public abstract bool Condition(ModelBase t);
    }
}
