/*
 * Base class for the gateway sections of a MimsGatewayClient. Each section is built with the
 * client and sends its requests through the client's API object, and these internal wrappers pass
 * the fragment URL and payload straight on. Most wrappers configure their awaits to resume on any
 * thread. The base also holds a ten second polling interval and a cancellation helper for polling
 * loops.
 */
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DRALAVO.Common.Logging;
using DRALAVO.Mims.Common;

namespace DRALAVO.Mims.Client.RestAPI
{
	public abstract class MimsGatewayAPIBase : IDisposable
	{
		/// <summary>
		/// The initializer runs inside the base constructor, so the declaring type is
		/// MimsGatewayAPIBase and every derived section logs under that one type.
		/// </summary>
		protected readonly ILogger2 Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		internal MimsGatewayAPIBase(MimsGatewayClient client)
		{
			Client = client;

			// Hours, minutes, seconds: ten seconds between polls.
			DefaultTimeSpan = new TimeSpan(0, 0, 10);
		}

		/// <summary>
		/// Nothing sets this to true, so the disposed check in
		/// ProcessRequestAsync never throws.
		/// </summary>
		public bool IsDisposed { get; private set; }

		/// <summary>
		/// Get the default timespan for polling for result of the controlled task
		/// </summary>
		protected TimeSpan DefaultTimeSpan { get; private set; }

		/// <summary>
		/// Get the REST client
		/// </summary>
		protected MimsGatewayClient Client { get; private set; }

#region IDisposable
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
#endregion

#region Internal Methods
		internal async Task<T> Get<T>(string fragmentURL, bool requiresAuth = true) where T : class
		{
            // Only this wrapper checks for a missing API. It yields null instead of calling, for
            // example before InitializeAsync has created the API.
            if (Client?.API == null)
            {
                return null;
            }
			return await Client.API.Get<T>(fragmentURL, requiresAuth).ConfigureAwait(false);
		}

		internal async Task GetFileAsync(string fragmentURL, string fileName)
		{
            await Client.API.GetFileAsync(fragmentURL, fileName).ConfigureAwait(false);
		}

		internal async Task<T> GetStruct<T>(string fragmentURL) where T : struct
		{
			return await Client.API.GetStruct<T>(fragmentURL).ConfigureAwait(false);
		}

		internal async Task<R> Post<T, R>(T requestData, string fragmentURL) where T : class where R : class
		{
			return await Client.API.Post<T, R>(requestData, fragmentURL);
		}

		internal async Task<R> Put<T, R>(T requestData, string fragmentURL) where T : class where R : class
		{
            return await Client.API.Put<T, R>(requestData, fragmentURL).ConfigureAwait(false);
        }

        internal async Task PutFileAsync<T>(T requestData, string fragmentURL, string fileName, IProgress<MimsUploadProgress> progress) where T : class
        {
            await Client.API.PutFileAsync(requestData, fragmentURL, fileName, progress).ConfigureAwait(false);
        }

        internal async Task<T> DeleteAsync<T>(string fragmentURL) where T : class
        {
			return await Client.API.Delete<T>(fragmentURL).ConfigureAwait(false);
        }

		/// <summary>
		/// Throws OperationCanceledException only when cancellation was requested. With
		/// CancellationToken.None it never throws.
		/// </summary>
		protected static void CheckCancellation(CancellationToken token)
		{
			if (token.IsCancellationRequested)
			{
				Console.WriteLine("Cancellation requested");
				token.ThrowIfCancellationRequested();
			}
		}
#endregion

#region Protected Methods
		/// <summary>
		/// Empty here. Dispose calls it with true and then suppresses finalization, so a derived
		/// class can override it to release its own resources.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
#endregion
	}
}
