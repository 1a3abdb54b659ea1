/*
 * Lists scheduled tasks by wrapping the caller's request in an API request for the SchedulerTask
 * GetAll operation and awaiting the injected proxy; this async method is the only one, with no
 * blocking form.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Services;
[RegisterDependencyAttribute]
public class SchedulerTaskService : ISchedulerTaskService
{
	private readonly IOperationProxy _operationProxy;

	public SchedulerTaskService(IOperationProxy operationProxy)
	{
		_operationProxy = operationProxy;
	}

	public async Task<Response<ScheduledTaskCollectionResponse>> GetAllAsync(SchedulerTaskRequest schedulerTaskRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.SchedulerTask.GetAll, schedulerTaskRequest);
		return await _operationProxy.ExecuteOperationAsync<ScheduledTaskCollectionResponse>(request);
	}
}
