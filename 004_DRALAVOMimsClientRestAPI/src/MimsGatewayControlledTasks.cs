/*
 * Runs named server-side controlled tasks by request and poll. A task is looked up by name and a
 * request record with a fresh Guid is put to the server. The request's status is then polled at a
 * fixed interval until it is Complete or Failed, the result JSON is read from the record, and the
 * record is deleted. The step methods are public too, so a caller can drive the same sequence
 * itself. Calls go through the client's API, either by way of the base class wrappers or directly.
 * Methods that return a Task without awaiting it log their exit as soon as the task is handed
 * back, not when the server replies.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Client.RestAPI
{
    public class MimsGatewayControlledTasks : MimsGatewayAPIBase
	{
        internal MimsGatewayControlledTasks(MimsGatewayClient client) : base(client)
        {
        }

        public Task<IEnumerable<MimsControlledTask>> GetTasksAsync()
        {
            try
            {
				Log?.Enter(nameof(GetTasksAsync));
                // GETs every controlled task. It yields null if the client has no API yet.
                string fragment = "api/tasks";
                return Get<IEnumerable<MimsControlledTask>>(fragment);
            }
            finally
            {
				Log?.Exit(nameof(GetTasksAsync));
			}
        }
        public Task<MimsControlledTask> GetTasksByNameAsync(string name)
        {
            try
            {
				Log?.Enter(nameof(GetTasksByNameAsync));
                // The name goes into the path as given. For example, "Export" gives
                // api/tasks/Export, the same fragment RequestTaskIDByName builds.
                string fragment = $@"api/tasks/{name}";
                return Get<MimsControlledTask>(fragment);
            }
            finally
            {
				Log?.Exit(nameof(GetTasksByNameAsync));
			}
        }

        public Task<GuidClass> SaveTaskAsync(MimsControlledTask task)
        {
            try
            {
				Log?.Enter(nameof(SaveTaskAsync));
                string fragment = $@"api/tasks/{task.ID}";
                // Calls the client API directly instead of the base Put wrapper. The task ID in
                // the path selects the record, and the reply is read as a GuidClass.
                return Client.API.Put<MimsControlledTask, GuidClass>(task, fragment);
            }
            finally
            {
				Log?.Exit(nameof(SaveTaskAsync));
			}
        }

		/// <summary>
		/// Create a request to process a controlled task and wait for a response
		/// </summary>
		public Task<T> ProcessRequestAsync<T>(string taskName) where T : class
		{
			// All shorter overloads funnel into the five-argument version. This one passes null
			// request data, the ten second DefaultTimeSpan and a token that never cancels.
			return ProcessRequestAsync<T>(taskName, null, DefaultTimeSpan, CancellationToken.None);
		}

        public Task<T> ProcessRequestAsync<T>(string taskName, CancellationToken token) where T : class
        {
            return ProcessRequestAsync<T>(taskName, null, DefaultTimeSpan, token);
        }

        public Task<T> ProcessRequestAsync<T>(string taskName, ControlledTaskRequest request) where T : class
        {
            return ProcessRequestAsync<T>(taskName, request, DefaultTimeSpan, CancellationToken.None);
        }
 
        public Task<T> ProcessRequestAsync<T>(string taskName, ControlledTaskRequest request, TimeSpan span) where T : class
        {
            return ProcessRequestAsync<T>(taskName, request, span, CancellationToken.None);
        }

        /// <summary>
        /// Create a request to process a controlled task and wait for a response
        /// </summary>
        public async Task<T> ProcessRequestAsync<T>(string taskName, ControlledTaskRequest request, TimeSpan span, CancellationToken token) where T : class
        {
			try
			{
				Log?.Enter(nameof(ProcessRequestAsync));

                // Null, empty or whitespace names are rejected before any network call.
                if (string.IsNullOrWhiteSpace(taskName))
                {
                    throw new ArgumentNullException(nameof(taskName));
                }
                if (IsDisposed)
                {
                    throw new ObjectDisposedException($@"{GetType().Name} has already been disposed");
                }
				
				// The lookup can return null when the client has no API yet or the task is unknown.
				MimsControlledTask mimsTask = await RequestTaskIDByName(taskName);
				if (mimsTask == null)
				{
					throw new ArgumentException($"Controlled task '{taskName}' was not found", nameof(taskName));
				}

				CheckCancellation(token);

				// Creates and puts the request record. The returned Guid identifies it for the
				// later status, result and delete calls.
				GuidClass requestID = await RequestProcessTaskAsync(mimsTask.ID, request);

				CheckCancellation(token);

				// Loop until request completes
				bool done = false;
				// There is no count limit on this loop. It ends on a final status, on cancellation
				// or on an exception. With the default span of 10 s, the first status check comes
				// at about 10 s, and a request that finishes at 25 s is seen on the third check,
				// near 30 s.
				while (!done)
				{
					// The delay is not given the token, so a cancel takes effect only once the
					// current wait ends and CheckCancellation runs.
					await Task.Delay(span);

					CheckCancellation(token);

					RequestStatus requestStatus = await GetRequestStatusAsync(requestID.Guid);
					// Failed also counts as complete here, which ends the loop. The branch below
					// throws before the normal result read is reached.
					done = IsRequestComplete(requestStatus);

					// Special case for the service was unable to handle the request. Serialized error string is the only
					// way we can determine what the server issue was and report it.
                    if (requestStatus == RequestStatus.Failed)
					{
						// For a failed request, ResultData is read as a string holding the
						// server's error. The record is deleted before throwing, so it is gone
						// from the server whichever exception follows.
						string errorMessage = await GetRequestProcessResponseAsync<string>(requestID.Guid);
						await DeleteRequestAsync(requestID.Guid);
						if (!string.IsNullOrEmpty(errorMessage))
						{
							throw new Exception(errorMessage);
						}
						else
						{
							// Fallback used when the error text is null or empty.
							throw new Exception("An error occurred on server");
						}
					}
				}

				// Read the typed response and cleanup
				T resultData = await GetRequestProcessResponseAsync<T>(requestID.Guid);
				// The result is read before the delete because the delete removes the record that
				// holds ResultData.
				await DeleteRequestAsync(requestID.Guid);

				return resultData;
			}
			finally
			{
				Log?.Exit(nameof(ProcessRequestAsync));
			}
        }

        public Task<MimsControlledTask> RequestTaskIDByName(string taskName)
        {
            try
            {
				Log?.Enter(nameof(RequestTaskIDByName));
				// Returns the whole task record, whose ID the caller uses. It is null when the
				// client has no API yet.
				string fragment = $@"api/tasks/{taskName}";
                return Get<MimsControlledTask>(fragment);
            }
            finally
            {
				Log?.Exit(nameof(RequestTaskIDByName));
			}
        }
        
		/// <summary>
		/// Create a task request object and make a "post" request on the server
		/// </summary>
        public Task<GuidClass> RequestProcessTaskAsync(Guid id, ControlledTaskRequest request)
        {
            try
            {
				Log?.Enter(nameof(RequestProcessTaskAsync));
                // Builds the record locally, then puts it under api/tasks/request/ followed by its
                // new ID.
                return SaveRequestAsync(CreateControlledTaskRequest(id, request));
            }
            finally
            {
				Log?.Exit(nameof(RequestProcessTaskAsync));
			}
        }

        public Task<MimsControlledTaskRequest> GetRequestAsync(Guid requestID)
        {
            try
            {
				Log?.Enter(nameof(GetRequestAsync));
                string fragment = $@"api/tasks/request/{requestID}";
                return Get<MimsControlledTaskRequest>(fragment);
            }
            finally
            {
				Log?.Exit(nameof(GetRequestAsync));
			}
        }

        public Task<RequestStatus> GetRequestStatusAsync(Guid requestID)
        {
            try
            {
				Log?.Enter(nameof(GetRequestStatusAsync));
                string fragment = $@"api/tasks/request/{requestID}/status";
                // Read through GetStruct because RequestStatus is a value type and the Get wrapper
                // accepts only classes.
                return GetStruct<RequestStatus>(fragment);
            }
            finally
            {
				Log?.Exit(nameof(GetRequestStatusAsync));
			}
        }

        public async Task<bool> IsRequestCompleteAsync(Guid requestID)
        {
            try
            {
				Log?.Enter(nameof(IsRequestCompleteAsync));
				RequestStatus requestStatus = await GetRequestStatusAsync(requestID);
                return IsRequestComplete(requestStatus);
            }
            finally
            {
				Log?.Exit(nameof(IsRequestCompleteAsync));
			}
        }

		/// <summary>
		/// Determine if a request has completed processing on the server
		/// </summary>
        public bool IsRequestComplete(RequestStatus status)
        {
            try
            {
				Log?.Enter(nameof(IsRequestComplete));
                // Both Complete and Failed are final states. Any other status, including None,
                // keeps a caller polling.
                return status == RequestStatus.Complete || status == RequestStatus.Failed;
            }
            finally
            {
				Log?.Exit(nameof(IsRequestComplete));
			}
        }

        public async Task<T> GetRequestProcessResponseAsync<T>(Guid requestID)
        {
            try
            {
				Log?.Enter(nameof(GetRequestProcessResponseAsync));
                string fragment = $@"api/tasks/request/{requestID}";
                var request = await Get<MimsControlledTaskRequest>(fragment);
                // Fetches the whole request record and deserializes its ResultData JSON as T. A
                // null ResultData is passed to the deserializer as an empty string.
                return JsonConvert.DeserializeObject<T>(request.ResultData ?? string.Empty);
            }
            finally
            {
				Log?.Exit(nameof(GetRequestProcessResponseAsync));
			}
        }
        public Task<GuidClass> SaveRequestAsync(MimsControlledTaskRequest request)
        {
            try
            {
				Log?.Enter(nameof(SaveRequestAsync));
                string fragment = $@"api/tasks/request/{request.ID}";
                // The request's own ID forms the path, so a record from
                // CreateControlledTaskRequest is stored under its fresh Guid.
                return Client.API.Put<MimsControlledTaskRequest, GuidClass>(request, fragment);
            }
            finally
            {
				Log?.Exit(nameof(SaveRequestAsync));
			}
        }

		/// <summary>
		/// Delete a request record from the server
		/// </summary>
        public Task DeleteRequestAsync(Guid requestID)
        {
            try
            {
				Log?.Enter(nameof(DeleteRequestAsync));
                string fragment = $@"api/tasks/request/{requestID}";
                // Returned as a plain Task, so the GuidClass that the delete yields is not passed
                // on.
                return Client.API.Delete<GuidClass>(fragment);
            }
            finally
            {
				Log?.Exit(nameof(DeleteRequestAsync));
			}
        }

        public Task<BoolClass> UpdateRequestStatusAsync(Guid requestID, RequestStatus requestStatus)
        {
            try
            {
				Log?.Enter(nameof(UpdateRequestStatusAsync));
                string fragment = $@"api/tasks/request/{requestID}/status";
                // The status is sent as its integer value wrapped in IntClass, and the reply is
                // read as a BoolClass.
                return Client.API.Put<IntClass, BoolClass>(new IntClass((int)requestStatus), fragment);
            }
            finally
            {
				Log?.Exit(nameof(UpdateRequestStatusAsync));
			}
        }

		/// <summary>
		/// Create a task request object
		/// </summary>
		private MimsControlledTaskRequest CreateControlledTaskRequest(Guid taskId, ControlledTaskRequest requestData)
		{
			try
			{
				// A null request serializes to the JSON text null and gets the user name Unknown,
				// as does a blank RequestUserName. The submit time is taken in UTC.
				Log?.Enter(nameof(CreateControlledTaskRequest));

				// The status starts as None, which counts as not complete until the server
				// changes it.
				return new MimsControlledTaskRequest()
				{
					ID = Guid.NewGuid(),
					Status = RequestStatus.None,
					TaskID = taskId,
					RequestData = JsonConvert.SerializeObject(requestData),
					RequestUserName = string.IsNullOrWhiteSpace(requestData?.RequestUserName) ? "Unknown": requestData.RequestUserName,
					RequestSubmitDate = DateTime.UtcNow
                };
			}
			finally
			{
				Log?.Exit(nameof(CreateControlledTaskRequest));
			}
		}
	}
}
