/*
 * Generic form of the company lookup for any entity with an int Key and a Name: 0 gives an empty
 * string, any other id is fetched with GetByKey and shown by Name. EntityMapperAttribute passes on
 * whatever mapper type its caller gives.
 */
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using System;

namespace Core.Business.Mappers
{
    public class EntityMapper<T> : PropertyMapper<int> where T : ModelBase, IModel<int>, IEntityForLogShowName, new()
    {
        protected override string Map(int value)
        {
            if (value == 0)
            {
                return string.Empty;
            }

            var entity = new T
            {
                Key = value
            };
            entity.GetByKey();
            return entity.Name;
        }
    }

    public class EntityMapperAttribute : PropertyMapperAttribute
    {
        public EntityMapperAttribute(Type type) : base(type)
        {
        }
    }
}
