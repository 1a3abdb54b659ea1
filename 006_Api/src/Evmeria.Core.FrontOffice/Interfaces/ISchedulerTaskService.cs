/*
 * Fetches scheduled tasks matching a SchedulerTaskRequest, inside Response<T>, with an
 * asynchronous form only.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Interfaces;

public interface ISchedulerTaskService
{
    Task<Response<ScheduledTaskCollectionResponse>> GetAllAsync(SchedulerTaskRequest schedulerTaskRequest);
}
