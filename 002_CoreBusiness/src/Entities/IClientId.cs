/*
 * Contract for objects that expose a settable integer ClientId.
 */
using Core.Business.Enums;
//using Core.Business.Entities.Trans;
using Core.Business.Services;

namespace Core.Business.Entities;

public interface IClientId
{
    int ClientId { get; set; }
}
