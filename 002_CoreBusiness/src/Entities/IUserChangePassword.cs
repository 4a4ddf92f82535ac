/*
 * Contract exposing OldPassword and RePassword strings for a password change.
 */
namespace Core.Business.Entities;

public interface IUserChangePassword
{
    string OldPassword { get; set; }
    string RePassword { get; set; }
}
