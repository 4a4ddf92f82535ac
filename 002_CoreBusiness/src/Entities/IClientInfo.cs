/*
 * IClientInfo adds CompanyId to IClientId; ICompanyValidate exposes CompanyId on its own.
 */
namespace Core.Business.Entities;

public interface IClientInfo : IClientId
{
    int CompanyId { get; set; }
}

public interface ICompanyValidate
{
    int CompanyId { get; set; }
}
