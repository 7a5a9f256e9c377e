/*
 * Runs a local HTTP server that exposes the agent's API controllers and a WebSocket module, with
 * CORS limited to a fixed list of origins. StartWebServer builds the server when none is running,
 * replaces the shared SQL helper in Program.emrSQL and sets IsRunning, while StopWebServer
 * disposes the server and that helper and clears the flag. IsRunningChanged fires only when the
 * flag actually flips. Restart is a stop followed by a start, and Dispose runs the stop once.
 */
using System;
using System.Windows.Forms;
using EMRAgent.Controllers;
using EmbedIO;
using EmbedIO.WebApi;
using EmbedIO.Actions;
using Serilog;
using System.Threading.Tasks;

namespace EMRAgent.Helpers
{
    public class WebServiceHp : IDisposable
    {
        private WebServer server;
        private bool _disposed;

                private bool _isRunning;
        public bool IsRunning
        {
            get { return _isRunning; }
            // The event fires only on a real change, so calling stop on an already stopped server
            // notifies no one.
            private set
            {
                if (_isRunning != value)
                {
                    _isRunning = value;
                    OnIsRunningChanged();
                }
            }
        }
        public event EventHandler IsRunningChanged;
        protected virtual void OnIsRunningChanged()
        {
            IsRunningChanged?.Invoke(this, EventArgs.Empty);
        }
        public WebServiceHp()
        {
            this.server = null;
        }

        public void StartWebServer()
        {
            try
            {
                // With the service off, the SQL helper is still created, but no server starts and
                // IsRunning keeps its value.
                if (Common.Configs.CRMService == Common.EasyDeskService.None)
                {
                    Program.emrSQL = new SQLHp();
                    Log.Information("EasyDesk 서비스 사용 안 함 상태로 WebServer시작 안함");
                    return;
                }
                int port = InputHelper.GetNum(Common.Configs.EMRAgent.Port, 0, 65535);

                string prefix = "plugin-id-placeholder";
                string ORIGINS = $"https://{prefix}.plugin.tossplace.com,https://{prefix}.plugin-dev.tossplace.com"
                    + ",http://127.0.0.1:5501,http://203.0.113.10:5501"
                    + ",https://api.clinic-crm.example"
                    + ",https://www.clinic-crm.example";

                // Each rebuild stores a new WebSocketHp in Program.cidWebSocket, so the static
                // always points at the module of the current server.
                if (this.server == null || !_isRunning)
                {
                    // A server left by a failed start still holds its listener and socket module.
                    this.server?.Dispose();
                    Program.cidWebSocket = new WebSocketHp("/cid-socket");
                    this.server = new WebServer($"http://localhost:{port}/", $"http://127.0.0.1:{port}/")
                        .WithCors(ORIGINS, "*", "*")
                        .WithWebApi("/api/", m => m
                            .WithController(() => new EMRAgent.Controllers.EchoController())
                            .WithController(() => new EMRAgent.Controllers.BaseInfoController())
                            .WithController(() => new EMRAgent.Controllers.PatientController())
                            .WithController(() => new EMRAgent.Controllers.OPDController())
                            .WithController(() => new EMRAgent.Controllers.ReservationController())
                            .WithController(() => new EMRAgent.Controllers.CommonController()))
                        .WithModule(Program.cidWebSocket);
                }
                Program.emrSQL = new SQLHp();
                // A start that fails (e.g. the port is taken) faults the task within the wait and
                // throws here, so IsRunning stays false.
                this.server.RunAsync().Wait(500);
                // Wait returns false on timeout without throwing, so a server that is still
                // running after 500 ms counts as started.
                IsRunning = true;
                Log.Information("WebServer 시작됨.");
            }
            catch (Exception e)
            {
                IsRunning = false;
                Log.Error(e, "WebServer Start 중 오류 발생");
            }
        }
        public void ReStartWebServer()
        {
            // Stopping first releases the port and nulls the server, so the start that follows
            // builds a fresh instance.
            this.StopWebServer();
            this.StartWebServer();
            Log.Information("WebServer 재시작됨");
        }
        public void StopWebServer()
        {
            try
            {
                this.server?.Dispose();
                this.server = null;
                IsRunning = false;
                // If emrSQL was never created, this throws, and the catch still leaves IsRunning
                // false.
                Program.emrSQL.Dispose();
                Log.Information("WebServer 중지됨.");
            }
            catch (Exception e)
            {
                IsRunning = false;
                Log.Error(e, "WebServer Stop 중 오류 발생");
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes repeat calls do nothing, and the finalizer passes false, so it never
        /// stops the server.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    this.StopWebServer();
                }
                _disposed = true;
            }
        }

        ~WebServiceHp()
        {
            Dispose(false);
        }
    }
}
