/*
 * Contract for checking login credentials and for logging in, both taking the same LoginDto.
 */
using Calvavik.Tiltak.Mobile.Dto;
using System.Threading.Tasks;

namespace Calvavik.Tiltak.Mobile.Services
{
    public interface IAuthenticationService
    {
        Task<LoginResponse> ValidateCredentials(LoginDto login);
        Task<bool> Login(LoginDto login);
    }
}
