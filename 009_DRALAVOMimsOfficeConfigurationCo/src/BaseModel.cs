/*
 * Base view model for configuration screens. It keeps the configuration host, a logger and a close
 * command, and offers helpers that read stored credentials and server capabilities through the
 * host's gateway client. GetArcGISRestEndpoints chains those reads, then builds one request
 * element per server and sends them as a single controlled-task request. Errors in the close
 * command are logged and shown to the user through the host's notification channel.
 */
using System;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Geodata;
using DRALAVO.Mims.Common.Model;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using GalaSoft.MvvmLight;
using DRALAVO.Mims.Common.Configuration;
using DRALAVO.Common.Logging;
using GalaSoft.MvvmLight.CommandWpf;

namespace DRALAVO.Mims.Office.Configuration.Core
{
	public class BaseModel : ViewModelBase, IMimsConfigurationViewModel
	{
		private bool isInitialized;

		public BaseModel(IConfigurationHost host)
		{
			Host = host;
			// The logger is named for the runtime type, so entries from derived view models carry
			// their own name.
			Log = LogManager.GetLogger(GetType());
			CloseControl = new RelayCommand(DoCloseControl);
		}

		public RelayCommand CloseControl { get; protected set; }

		public bool IsInitialized
		{
			get => isInitialized;
			protected set => Set(() => IsInitialized, ref isInitialized, value);
		}

		public ILogger2 Log { get; private set; }
		
		protected IConfigurationHost Host { get; private set; }
		protected ResourceManager ResourceManager { get; set; }

		/// <summary>
		/// Task.Yield makes the method return to its caller before finishing, so even this empty
		/// base version completes asynchronously; overrides that call the base keep the enter and
		/// exit log entries paired.
		/// </summary>
		public virtual async Task InitializeAsync()
		{
			try
			{
				Log.Enter("InitializeAsync");
			    await Task.Yield();
			}
			finally
			{
				Log.Exit("InitializeAsync");
			}
		}

		public virtual async Task RefreshUI()
		{
			await Task.Yield();
		}

		/// <summary>
		/// XDocument.ToString re-serializes the parsed document indented and without the XML
		/// declaration; malformed input raises XmlException from Parse.
		/// </summary>
		protected static string FormatXmlDocument(string xml)
		{
			return XDocument.Parse(xml).ToString();
		}

		/// <summary>
		/// Logs the full exception but shows only its Message to the user, flagged as an error by
		/// the second argument.
		/// </summary>
		protected void HandleException(Exception ex)
		{
			Log.LogException(ex);
			Host.SendNotification(ex.Message, true);
		}

		/// <summary>
		/// Wraps the message in an ApplicationException so the logger receives an exception object,
		/// as it does in the other overload.
		/// </summary>
		protected void HandleException(string message)
		{
			Log.LogException(new ApplicationException(message));
			Host.SendNotification(message, true);
		}

		/// <summary>
		/// Clearing the selected product removes this control before the add-in list is shown
		/// again. Any exception is logged and sent to the host, so the command never throws into
		/// the UI.
		/// </summary>
		protected virtual void DoCloseControl()
		{
			try
			{
				Log.Enter("DoCloseControl");

				// close this control by removing it from the tree
				Host.SelectedAddInProduct = null;

                // re-show the add in list
                Host.ShowAddIns = true;
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
			finally
			{
				Log.Exit("DoCloseControl");
			}
		}

		/// <summary>
		/// The three reads run one after another before any element is built; the server
		/// credentials are fetched once and reused for every server.
		/// </summary>
		protected async Task<IEnumerable<GeodataHost>> GetArcGISRestEndpoints(IEnumerable<MimsArcGISServer> servers)
		{
			try
			{
				Log.Enter("GetArcGISRestEndpoints");
				await GetPortalNamedUsers();
			    ServerNamedUserCredentials serverCredentials = await GetServerNamedUserCredentials();
			    await GetServerCapabilities();
			    
			    // The request gets one element per server in input order; an empty servers
			    // sequence yields a request with no elements.
			    var request = new ControlledTaskRequest();

			    foreach (var server in servers)
			    {
			        // Defaults apply to every server that is not federated or when no server
			        // credentials are stored. Example: a non-federated server keeps its own user
			        // name and password and is still sent with PortalNamedUser as its mode.
			        UserAuthenticationMode userAuthenticationMode = UserAuthenticationMode.PortalNamedUser;
			        string userName = server.UserName;
			        string password = server.Password;

			        // Portal-named-user servers take the portal account's user name and mode. In
			        // ServiceWide mode the server's own password is kept; otherwise the portal
			        // password replaces it. With no stored portal account the server's own are kept.
			        if (server.AuthenticationMode == ServerAuthenticationMode.Federated && serverCredentials != null)
			        {
			            if (serverCredentials.UserAuthenticationMode == UserAuthenticationMode.ServiceWide)
			            {
			                userAuthenticationMode = serverCredentials.UserAuthenticationMode;
			                userName = serverCredentials.PortalUserName;
			            }
			            else
			            {
			                userAuthenticationMode = serverCredentials.UserAuthenticationMode;
			                userName = serverCredentials.PortalUserName;
			                password = serverCredentials.PortalPassword;
			            }
			        }

                    // Enum values are sent by name through ToString and Convert.ToString, and the
                    // server ID as its string form.
                    var element = new ControlledTaskRequestElement();
			        element.Parameters.Add("URL", server.ArcGISServerURI);
			        element.Parameters.Add("UserName", userName);
			        element.Parameters.Add("Password", password);
			        element.Parameters.Add("Name", server.ArcGISServerName);
			        element.Parameters.Add("ServerAuthenticationMode", server.AuthenticationMode.ToString());
			        element.Parameters.Add("AuthenticationMode", Convert.ToString(userAuthenticationMode));
			        element.Parameters.Add("ID", Convert.ToString(server.ID));
			        request.Elements.Add(element);
			    }

			    var response = await Host.GatewayClient.ControlledTasks.ProcessRequestAsync<IEnumerable<GeodataHost>>("MIMS REST API Inventory", request, TimeSpan.FromSeconds(1));
                ErrorUtilities.VerifyThrowInvalidOperation(response == null, "RestCallNullResponse", null);
				return response;
			}
			finally
			{
				Log.Exit("GetArcGISRestEndpoints");
			}
		}

		/// <summary>
		/// Only the first stored configuration entry is used; a null response or an empty list both
		/// give null.
		/// </summary>
		protected async Task<NamedUserCredentials> GetNamedUserCredentials()
		{
			try
			{
				Log.Enter("GetNamedUserCredentials");
				var response = await Host.GatewayClient.Configuration.GetConfigurationXmlByNameAsync("NamedUserCredentials");
				if (response != null)
				{
					var configXml = response.FirstOrDefault();
					if (configXml != null)
						return BaseConfiguration.Deserialize<NamedUserCredentials>(configXml.Xml);
				}

				return null;
			}
			finally
			{
				Log.Exit("GetNamedUserCredentials");
			}
		}

		/// <summary>
		/// Same lookup as GetNamedUserCredentials, against the server credentials configuration.
		/// Null here makes GetArcGISRestEndpoints keep each server's own credentials.
		/// </summary>
		protected async Task<ServerNamedUserCredentials> GetServerNamedUserCredentials()
		{
			try
			{
				Log.Enter("GetServerNamedUserCredentials");
				var response = await Host.GatewayClient.Configuration.GetConfigurationXmlByNameAsync("ServerNamedUserCredentials");
				if (response != null)
				{
					var configXml = response.FirstOrDefault();
					if (configXml != null)
						return BaseConfiguration.Deserialize<ServerNamedUserCredentials>(configXml.Xml);
				}

				return null;
			}
			finally
			{
				Log.Exit("GetServerNamedUserCredentials");
			}
		}

		/// <summary>
		/// Returns only the Capabilities part of the server configuration.
		/// </summary>
		protected async Task<MimsServerCapabilities> GetServerCapabilities()
		{
			try
			{
				Log.Enter("GetServerCapabilities");
				// get the server capabilities
				MimsServerConfiguration response = await Host.GatewayClient.Configuration.GetServerConfigurationAsync();
			    ErrorUtilities.VerifyThrowInvalidOperation(response == null, "RestCallNullResponse", null);
			    return response.Capabilities;
			}
			finally
			{
				Log.Exit("GetServerCapabilities");
			}
		}

		/// <summary>
		/// Reads the same configuration name as GetNamedUserCredentials and deserializes its first
		/// entry, returning null when the list is empty.
		/// </summary>
		private async Task<NamedUserCredentials> GetPortalNamedUsers()
		{
			try
			{
				Log.Enter("GetPortalNamedUsers");
				var response = await Host.GatewayClient.Configuration.GetConfigurationXmlByNameAsync("NamedUserCredentials");
				ErrorUtilities.VerifyThrowInvalidOperation(response == null, "RestCallNullResponse", null);

				var configXml = response.FirstOrDefault();
				if (configXml != null)
					return BaseConfiguration.Deserialize<NamedUserCredentials>(configXml.Xml);

				return null;
			}
			finally
			{
				Log.Exit("GetPortalNamedUsers");
			}
		}
	}
}
