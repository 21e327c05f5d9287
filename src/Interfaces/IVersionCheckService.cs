/*
 * Contract for a service that checks for updates, given whether the check happens at startup or on
 * request.
 */
using System.Threading.Tasks;

namespace VersionCheckService.Models
{
    public interface IVersionCheckService
    {
        Task CheckForUpdateAsync(VersionCheckTiming timing);
    }
}
