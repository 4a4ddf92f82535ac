/*
 * Turns a company id into its name: 0 gives an empty string without a lookup, any other id builds
 * a Company, calls GetByKey and returns Name.
 */
using Core.Attributes;
using Core.Business.Entities;
using Core.DataBase.ADOProvider;

namespace Core.Business.Mappers
{
    public class CompanyMapper : PropertyMapper<int>
    {
        protected override string Map(int value)
        {
            if (value == 0)
            {
                return string.Empty;
            }

            var company = new Company { CompanyId = value };
            company.GetByKey();
            return company.Name;
        }
    }

    public class CompanyMapperAttribute : PropertyMapperAttribute
    {
        public CompanyMapperAttribute() : base(typeof(CompanyMapper))
        {
        }
    }
}
