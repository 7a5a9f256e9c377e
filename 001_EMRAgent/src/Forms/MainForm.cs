/*
 * Hosts the agent's settings and monitor pages, keeps the agent in the system tray, and runs
 * one-shot timers that pull data from the EMR side (EMRHp) and push it to EasyDesk (EasyDeskHp).
 * The constructor adds the shared Program user controls to the container, stops the watcher
 * process, runs the auto-update, and starts the timers. Each timer handler marshals itself onto
 * the UI thread, returns early when Configs.CRMService is None, does its fetch and send, then
 * restarts its timer in finally. Selecting an accordion element brings its page to the front and
 * switches the save panel and the CID socket subscription.
 */
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using EMRAgent.Helpers;
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonUpdate = EMRAgentCommon.Modules.AppUpdate;
using static EMRAgentCommon.Helpers.OperateHp;
using EMRAgent.Common;
using EMRAgent.Models;
using System.Collections.Generic;
using System.Timers;
using EMRAgent.UC;
using EMRAgent.Properties;
using System.IO;
using DevExpress.DXperience.Demos;
using Serilog;

namespace EMRAgent.Forms
{
	public partial class MainForm : FluentDesignForm
	{
		#region Field

		/// <summary>
		/// Tray icon and menu stay after the window is hidden, and the menu's exit item is the path
		/// here that reaches Application.Exit.
		/// </summary>
		private NotifyIcon trayIcon;
		private ContextMenuStrip trayMenu;

		/// <summary>
		/// All four timers are one-shot (AutoReset false). Each send handler restarts its own timer
		/// in finally, so a new tick never starts while a send is still awaiting. tmAutoClose fires
		/// only once.
		/// </summary>
		private System.Timers.Timer tmAutoClose;
		private System.Timers.Timer tmEasyDeskSender;
		private System.Timers.Timer tmEzDeskWaitingSender;
		private System.Timers.Timer tmEzDeskCallPatientSender;
		private DateTime ezDeskSendTime;
		private DateTime ezDeskWaitingSendTime;
		/// <summary>
		/// Patients already reported to EasyDesk, matched by receptionTime plus chartNo. The list
		/// lives as long as the form.
		/// </summary>
		private List<WaitingPati> calledPatients;

		#endregion

		#region Constructor

		public MainForm()
		{
			// The shared controls are added up front. Because of this, LoadModuleAsync finds a
			// control whose Name equals an element tag and brings it to the front, instead of
			// creating a new one.
			InitializeComponent();
			this.fdContainer.Controls.Add(Program.ucMonitor);
			this.fdContainer.Controls.Add(Program.ucWebServerSetting);
			this.fdContainer.Controls.Add(Program.ucEasyDeskServerSetting);
			this.fdContainer.Controls.Add(Program.ucCIDSetting);

			this.calledPatients = new List<WaitingPati>();

			NotifyIconInit();

			// The 600 ms pause gives the watcher process time to exit before the update runs.
			KillApp("EMRAgentWatcher");
			System.Threading.Thread.Sleep(600);
			new CommonUpdate(Log.Logger).AutoAppUpdate();

			// The hospital-info timer is not started here; MainForm_Load starts it once the form
			// has loaded.
			TmAutoClose_Init();
			TmEzDeskWaitingSender_Init();
			TmEzDeskCallPatientSender_Init();
		}

		private void TmEzDeskCallPatientSender_Init()
		{
			// The interval is set in seconds and converted to milliseconds, so 5 gives 5000 ms. A
			// value of zero or less makes the System.Timers.Timer constructor throw.
			this.tmEzDeskCallPatientSender = new System.Timers.Timer(Configs.OperatingOption.CallPatientCheckInterval * 1000);
			this.tmEzDeskCallPatientSender.Elapsed += TmEzDeskCallPatientSender_Elapsed;
			this.tmEzDeskCallPatientSender.AutoReset = false;
			this.tmEzDeskCallPatientSender.Start();
		}

		private async void TmEzDeskCallPatientSender_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Elapsed is raised on a thread-pool thread. Invoke re-runs the handler on the UI
			// thread, so calledPatients and the timer are only touched there.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { TmEzDeskCallPatientSender_Elapsed(sender, e); }));
				return;
			}

			try
			{
				// This early return still reaches finally, which restarts the timer. Polling goes
				// on, so a later switch away from None takes effect on the next tick.
				if (Configs.CRMService == EasyDeskService.None)
				{
					return;
				}

				this.tmEzDeskCallPatientSender.Stop();

				var emrHp = new EMRHp();
				var waitingPatients = await emrHp.GetWaitingPatients();

				// A null response or an empty list skips GetCallPatients entirely, so no status
				// changes are tracked on that tick.
				if (waitingPatients?.WaitingPatiList != null && waitingPatients.WaitingPatiList.Any())
				{
					var callPatients = this.GetCallPatients(waitingPatients.WaitingPatiList);
					if (callPatients.Any())
					{
						var easyDeskHp = new EasyDeskHp();
						foreach (var callPati in callPatients)
						{
							// One request is sent per newly ready patient. If one send throws, the
							// remaining patients in this batch are skipped. They are already in
							// calledPatients, so they are not resent later.
							var cp = new CallPati
							{
								hospId = waitingPatients.hospId,
								callPatiInfo = new CallPatiInfo(callPati.deptCode, callPati.deptName, callPati.patientName)
							};
							var result = await easyDeskHp.UpdateCallPati(cp);
							Log.Information($"EasyDesk로 호출환자 정보 전송 : {result.MESSAGE}");
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex.ToString());
			}
			finally
			{
				this.tmEzDeskCallPatientSender.Start();
			}
		}

		/// <summary>
		/// Trace for one patient: on the first tick with status "준비완료" it is recorded and returned.
		/// On the next tick with the same status it is not returned. Once it shows "접수" it is
		/// dropped from the list, so becoming ready again sends it again. Patients with other
		/// statuses, or who leave the list, stay recorded.
		/// </summary>
		private List<WaitingPati> GetCallPatients(List<WaitingPati> waitingPatis)
		{
			var callPatients = new List<WaitingPati>();
			foreach (var pati in waitingPatis)
			{
				if (pati.waitingStatus.Equals("준비완료"))
				{
					if (!this.calledPatients.Any(cp => (cp.receptionTime == pati.receptionTime) && (cp.chartNo == pati.chartNo)))
					{
						this.calledPatients.Add(pati);
						callPatients.Add(pati);
					}
				}
				else if (pati.waitingStatus.Equals("접수"))
				{
					var calledPati = this.calledPatients.FirstOrDefault(cp => (cp.receptionTime == pati.receptionTime) && (cp.chartNo == pati.chartNo));
					if (calledPati != null)
					{
						this.calledPatients.Remove(calledPati);
					}
				}
			}
			return callPatients;
		}

		private void TmEzDeskWaitingSender_Init()
		{
			this.ezDeskWaitingSendTime = DateTime.Now.Date;

			this.tmEzDeskWaitingSender = new System.Timers.Timer(Configs.OperatingOption.WaitingListSendInterval * 1000);
			this.tmEzDeskWaitingSender.Elapsed += TmEzDeskWaitingSender_Elapsed;
			this.tmEzDeskWaitingSender.AutoReset = false;
			this.tmEzDeskWaitingSender.Start();
		}

		private async void TmEzDeskWaitingSender_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { TmEzDeskWaitingSender_Elapsed(sender, e); }));
				return;
			}

			try
			{
				if (Configs.CRMService == EasyDeskService.None)
				{
					return;
				}

				this.tmEzDeskWaitingSender.Stop();

				var emrHp = new EMRHp();
				var waitings = await emrHp.GetWaitingPatients();

				var easyDeskHp = new EasyDeskHp();
				// The whole waiting-list response is forwarded as received, with no null or empty
				// check.
				var result = await easyDeskHp.UpdateWaiting(waitings);
				Log.Information($"EasyDesk로 대기목록 전송 : {result.MESSAGE}");

				this.ezDeskWaitingSendTime = DateTime.Now;
			}
			catch (Exception ex)
			{
				Log.Error(ex.ToString());
			}
			finally
			{
				this.tmEzDeskWaitingSender.Start();
			}
		}

		private void TmEasyDeskSender_Init()
		{
			// Starts at midnight today. The first tick therefore sends if more than
			// HosptalInfoUpdateInterval minutes have passed since midnight.
			this.ezDeskSendTime = DateTime.Now.Date;

			// The timer checks every 20 seconds. Whether it actually sends is decided by the
			// minute interval compared below.
			this.tmEasyDeskSender = new System.Timers.Timer(20000);
			this.tmEasyDeskSender.Elapsed += TmEasyDeskSender_Elapsed;
			this.tmEasyDeskSender.AutoReset = false;
			this.tmEasyDeskSender.Start();
		}

		private async void TmEasyDeskSender_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Marshalled before the try, so only the UI-thread run restarts the one-shot timer in
			// finally, once its send is done.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { TmEasyDeskSender_Elapsed(sender, e); }));
				return;
			}

			try
			{
				if (Configs.CRMService == EasyDeskService.None)
				{
					return;
				}

				this.tmEasyDeskSender.Stop();

				if (DateTimeHelper.GetOverTime(this.ezDeskSendTime).TotalMinutes
					> Configs.OperatingOption.HosptalInfoUpdateInterval)
				{
					var emrHp = new EMRHp();
					// Replaces the shared Configs.MyHospital before sending, so other code reading
					// it sees the freshly fetched hospital.
					Configs.MyHospital = await emrHp.GetHospitalAsync();

					var easyDeskHp = new EasyDeskHp();
					var result = await easyDeskHp.UpdateHospital(Configs.MyHospital);
					Log.Information($"EasyDesk로 병원정보 전송 : {result.MESSAGE}");

					// The timestamp moves only after a successful send. A failure leaves it
					// unchanged, so the send is retried on the next 20-second tick.
					this.ezDeskSendTime = DateTime.Now;
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex.ToString());
			}
			finally
			{
				this.tmEasyDeskSender.Start();
			}
		}

		private void TmAutoClose_Init()
		{
			// Fires once, 8 seconds after construction.
			this.tmAutoClose = new System.Timers.Timer(8000);
			this.tmAutoClose.Elapsed += TmAutoClose_Elapsed;
			this.tmAutoClose.AutoReset = false;
			this.tmAutoClose.Start();
		}

		private void TmAutoClose_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { TmAutoClose_Elapsed(sender, e); }));
				return;
			}

			// The watcher is launched only when an EasyDesk service is configured.
			if (Configs.CRMService != EasyDeskService.None)
			{
				RunApp(Path.Combine(Configs.AppPath, "EMRAgentWatcher.exe"));
			}
			// Close reaches OnFormClosing with CloseReason.UserClosing, so this hides the window
			// to the tray rather than ending the process.
			this.Close();
		}

		private void NotifyIconInit()
		{
			this.trayMenu = new ContextMenuStrip();
			this.trayMenu.Items.Add("열기", null, this.OnOpenClicked);
			this.trayMenu.Items.Add("종료", null, this.OnExitClicked);

			var ico = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
			this.trayIcon = new NotifyIcon
			{
				Text = "이 프로그램은 Easy Desk(치과병원 전용 홈페이지)와 연동하기 위한 API 서버입니다.",
				Icon = ico,
				ContextMenuStrip = this.trayMenu,
				Visible = true
			};
			this.trayIcon.DoubleClick += this.OnTrayIconDoubleClick;
		}

		private void OnOpenClicked(object sender, EventArgs e)
		{
			this.Show();
			this.WindowState = FormWindowState.Normal;
			this.BringToFront();
		}

		/// <summary>
		/// Application.Exit closes the form with a reason other than UserClosing, so OnFormClosing
		/// stops the web server instead of hiding.
		/// </summary>
		private void OnExitClicked(object sender, EventArgs e)
		{
			this.trayIcon.Visible = false;
			KillApp("EMRAgentWatcher");
			Application.Exit();
		}

		private void OnTrayIconDoubleClick(object sender, EventArgs e)
		{
			this.OnOpenClicked(sender, e);
		}

		/// <summary>
		/// Runs on a pool thread and marshals every container change through Invoke. An existing
		/// control is brought to the front only when Find returns exactly one match, searching
		/// nested children too.
		/// </summary>
		private async Task LoadModuleAsync(ModuleInfo module)
		{
			await Task.Factory.StartNew(() =>
			{
				if (!this.fdContainer.Controls.ContainsKey(module.Name))
				{
					if (module.TModule is TutorialControlBase control)
					{
						control.Dock = DockStyle.Fill;
						control.CreateWaitDialog();
						this.fdContainer.Invoke((MethodInvoker)(() =>
						{
							this.fdContainer.Controls.Add(control);
							control.BringToFront();
						}));
					}
				}
				else
				{
					Control[] control = fdContainer.Controls.Find(module.Name, true);
					if (control.Length == 1)
					{
						this.fdContainer.Invoke((MethodInvoker)(() =>
						{
							control[0].BringToFront();
						}));
					}
				}
			});
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { MainForm_Load(sender, e); }));
				return;
			}

			// The web server is started before ConnectTest at the end of this method.
			this.InitializeWebServer();
			this.ClientSize = new System.Drawing.Size(1024, 768);
			// Selecting here raises SelectedElementChanged, which loads the server page and shows
			// the save panel.
			this.acccMainForm.SelectElement(this.acceWebServer);
			this.Text = $"{Application.ProductName} Ver. {Application.ProductVersion} EasyDesk [{Enums.GetEnumDisplay(Configs.CRMService)}]";

			this.TmEasyDeskSender_Init();
			Program.ucWebServerSetting.ConnectTest();
		}

		private void InitializeWebServer()
		{
			try
			{
				Program.wsEMR = new WebServiceHp();
				// The handler is attached before StartWebServer, so the first running-state change
				// already refreshes both displays.
				Program.wsEMR.IsRunningChanged += WsEMR_IsRunningChanged;
				Program.wsEMR.StartWebServer();
			}
			catch (Exception ex)
			{
				Log.Error(ex.ToString());
			}
		}

		private void WsEMR_IsRunningChanged(object sender, EventArgs e)
		{
			Program.ucWebServerSetting.DisplayWebServerState();
			Program.ucMonitor.DisplayWebServerSetting();
		}

		private async void AccoeItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (sender is AccordionControlElement element)
				{
					string tag = element.Tag.ToString();
					if (!string.IsNullOrEmpty(tag))
					{
						if (ModulesInfo.GetItem(tag) == null)
						{
							// The tag must match a class name under EMRAgent.UC. An element with a
							// null Tag throws here, and the catch logs it.
							ModulesInfo.Add(new ModuleInfo(tag, $"EMRAgent.UC.{tag}"));
						}
						await LoadModuleAsync(ModulesInfo.GetItem(tag));
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex.ToString());
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Hiding on a user close keeps the timers and web server running in the background.
			base.OnFormClosing(e);

			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
			else
			{
				Program.wsEMR.StopWebServer();
			}
		}

		private void AcccMainForm_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new System.Action(() => this.AcccMainForm_SelectedElementChanged(sender, e)));
				return;
			}

			try
			{
				AccordionControl accc = sender as AccordionControl;
				// The save panel is hidden only for the first element, the monitor page.
				this.panSaveZone.Visible = !accc.Elements[0].Equals(e.Element);
				AccoeItem_Click(e.Element, new EventArgs());

				// The CID control listens to web-socket events only while its page is selected.
				if (e.Element?.Tag?.ToString() == "UcCIDSetting")
				{
					Program.ucCIDSetting?.SubscribeWebSocketEvents();
				}
				else
				{
					Program.ucCIDSetting?.UnsubscribeWebSocketEvents();
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex.ToString());
			}
		}

		private void BtnSave_Click(object sender, EventArgs e)
		{
			// The monitor and CID pages have nothing to save, and unmatched tags do nothing.
			switch (this.acccMainForm.SelectedElement.Tag as string)
			{
				case "UcMonitor":
					break;
				case "UcWebServerSetting":
					Program.ucWebServerSetting.Save();
					break;
				case "UcCIDSetting":
					break;
				case "UcEasyDeskServerSetting":
					Program.ucEasyDeskServerSetting.Save();
					break;
			}
		}

		private void BtnExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 병원번호를 갱신합니다.
		/// </summary>
		private void acceUcEasyDeskServer_Click(object sender, EventArgs e)
		{
			// This click is handled separately from the selection change, so the refresh runs when
			// this element is clicked.
			Program.ucEasyDeskServerSetting.SanatoriumNumberRefresh();
		}

		#endregion
	}
}
