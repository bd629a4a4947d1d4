/*
 * Drives one approval screen for elevating the client named by an id string. Create must be called
 * once before any window reads Instance. Connect runs the blocking client calls on a worker
 * thread, fills the app name, path and company, and moves ClientState from Connecting to Connected
 * or Error. AllowAsync calls Elevate off the UI thread and turns any exception into a false
 * result.
 */
using System;
using System.IO;
using System.Security;
using System.Threading.Tasks;
using NetLimiter.Service;
using NLClientApp.Core;

namespace NLCliElevator
{
    public enum ClientState
    {
        Initial,
        Connecting,
        Connected,
        Error
    }

    public class MainVM : ViewModel
    {
        string _clientId;
        NLClient _client = new NLClient();
        public static MainVM Instance { get; private set; }
        
        private MainVM(string clientId)
        {
            _clientId = clientId;
        }

        /// <summary>
        /// A second call throws, so Instance is set at most once.
        /// </summary>
        public static void Create(string clientId)
        {
            if (Instance != null)
                throw new Exception("Instance already created");

            Instance = new MainVM(clientId);
        }

        string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                // Assigning any message, even null or an unchanged one, switches the state to
                // Error.
                ClientState = ClientState.Error;
                SetProperty(ref _errorMessage, value);
            }
        }

        ClientState _clientState;
        public ClientState ClientState
        {
            get => _clientState;
            set
            {
                SetProperty(ref _clientState, value);
            }
        }

        internal Task<bool> AllowAsync()
        {
            // Elevate runs on a worker thread so the window stays responsive; the caller sets the
            // error message when this returns false.
            return Task.Run(() =>
            {
                try
                {
                    _client.Elevate(_clientId);
                    return true;
                }
                catch
                {
                    return false;
                }
            });
        }

        string _appName;
        public string AppName
        {
            get => _appName;
            set => SetProperty(ref _appName, value);
        }

        string _appPath;
        public string AppPath
        {
            get => _appPath;
            set => SetProperty(ref _appPath, value);
        }

        string _appCompany;
        public string AppCompany
        {
            get => _appCompany;
            set => SetProperty(ref _appCompany, value);
        }


        public async Task Connect()
        {
            Exception error = null;
            ClientState = ClientState.Connecting;
            ClientInfo clientInfo = null;
            await Task.Run(() =>
            {
                try
                {
                    // Both calls block, which is why they run inside Task.Run; any exception is
                    // carried out through the captured variable.
                    _client.Connect(null, 0, null, null);
                    clientInfo = _client.GetClientInfo(_clientId);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });

            if (error != null)
            {
                ErrorMessage = error.Message;
                return;
            }

            // The lookup can return no info without throwing, which is reported as an error.
            if (clientInfo == null)
            {
                ErrorMessage = "Failed to identify the client";
                return;
            }

            try
            {
                // Any exception here is ignored, and the fallbacks below still fill AppName.
                var vi = System.Diagnostics.FileVersionInfo.GetVersionInfo(clientInfo.AppPath);
                AppCompany = vi.CompanyName;
                AppName = vi.FileDescription;
            }
            catch { }

            // AppName falls back from the file description to the name the client reports, then to
            // the file name of AppPath; for example, an empty description and an empty reported
            // name for C:\x\tool.exe give tool.exe.
            if (string.IsNullOrWhiteSpace(AppName))
                AppName = clientInfo.AppName;

            if (string.IsNullOrWhiteSpace(AppName))
                AppName = Path.GetFileName(clientInfo.AppPath);

            AppPath = clientInfo.AppPath;

            // Connected is reached only after all three app fields are set.
            ClientState = ClientState.Connected;
        }
    }
}
