/*
 * Lists incoming calls newest first. It adds a row each time the shared caller-ID socket raises
 * CallReceived while this control is subscribed.
 */
using System;
using System.Windows.Forms;
using EMRAgentCIDLibs.Enums;
using EMRAgentCIDLibs.Models;

namespace EMRAgent.UC
{
    /// <summary>
    /// 발신번호표시(CID): /cid-socket으로 받은 전화를 보여준다. (선택된 동안만 구독)
    /// </summary>
    public partial class UcCIDSetting : DevExpress.XtraEditors.XtraUserControl
    {
        public UcCIDSetting()
        {
            InitializeComponent();
        }

        public void SubscribeWebSocketEvents()
        {
            // When the socket does not exist yet nothing is subscribed, so this must be called
            // after the socket is created.
            if (Program.cidWebSocket == null) return;
            // Removing the handler before adding it keeps it attached once, so a repeated
            // Subscribe does not list each call twice.
            Program.cidWebSocket.CallReceived -= CidWebSocket_CallReceived;
            Program.cidWebSocket.CallReceived += CidWebSocket_CallReceived;
        }

        public void UnsubscribeWebSocketEvents()
        {
            if (Program.cidWebSocket == null) return;
            Program.cidWebSocket.CallReceived -= CidWebSocket_CallReceived;
        }

        private void CidWebSocket_CallReceived(object sender, CallData call)
        {
            // The event arrives on the socket's thread; BeginInvoke replays this call on the UI
            // thread without blocking the sender.
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(() => CidWebSocket_CallReceived(sender, call)));
                return;
            }

            // Inserting at index 0 puts the newest call on top. CallKind is cast to CIDMessageType
            // so the column shows the enum name, or the plain number when the value has no name.
            lvCalls.Items.Insert(0, new ListViewItem(new[]
            {
                ((CIDMessageType)call.CallKind).ToString(),
                call.YourPhone,
                call.CallDate,
                call.GetMemoDate()
            }));
        }
    }
}
