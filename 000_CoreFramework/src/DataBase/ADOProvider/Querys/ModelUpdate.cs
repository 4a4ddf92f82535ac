using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Core.DataBase.ADOProvider.Querys
{
    /// <summary>
    /// An update of chosen fields of one model: each Set gives a field its value, Update writes those fields, even
    /// ones marked [FieldDenyUpdate].
    /// </summary>
    public class ModelUpdate<T> where T : ModelBase
    {
        private readonly T model;
        private readonly List<string> fields = new List<string>();

        internal ModelUpdate(T model)
        {
            this.model = model;
        }

        public ModelUpdate<T> Set<TValue>(Expression<Func<T, TValue>> field, TValue value)
        {
            var body = field.Body is UnaryExpression unary ? unary.Operand : field.Body;
            var property = (body as MemberExpression)?.Member as PropertyInfo
                ?? throw new ArgumentException("The field must be a property of the model, such as f => f.Name.", nameof(field));
            property.SetValue(model, value);
            if (!fields.Contains(property.Name))
            {
                fields.Add(property.Name);
            }

            return this;
        }

        /// <summary>
        /// Writes the fields set so far through service (the model's own service when null); gives the number of
        /// rows changed.
        /// </summary>
        public int Update(IDataBaseService service)
        {
            if (service != null)
            {
                model.SetDataBaseService(service);
            }

            return model.Update(fields.ToArray());
        }
    }
}
