/*
 * Receives caller-ID messages over a WebSocket endpoint and parses each message as JSON into a
 * KTCallData, which it wraps in a CallData. It then raises CallReceived on the server's thread, so
 * subscribers that touch the UI must marshal to it themselves.
 */
using System;
using System.Threading.Tasks;
using EmbedIO.WebSockets;
using EMRAgentCIDLibs.Models;
using Newtonsoft.Json;
using Serilog;

namespace EMRAgent.Helpers
{
    /// <summary>
    /// 발신번호표시(CID) WebSocket: 전화 회선이 보낸 KTCallData(JSON)를 CallData로 바꿔 구독자에게 알린다.
    /// </summary>
    public class WebSocketHp : WebSocketModule
    {
        public event EventHandler<CallData> CallReceived;

        public WebSocketHp(string urlPath) : base(urlPath, true)
        {
        }

        protected override Task OnMessageReceivedAsync(IWebSocketContext context, byte[] buffer, IWebSocketReceiveResult result)
        {
            try
            {
                // Only result.Count bytes are decoded, because the buffer can be longer than the
                // message.
                var message = Encoding.GetString(buffer, 0, result.Count);
                var callData = new CallData(JsonConvert.DeserializeObject<KTCallData>(message));
                Log.Information($"CID 수신 : {callData.CallKind} {callData.YourPhone} {callData.CallDate}");
                CallReceived?.Invoke(this, callData);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "CID 메시지 처리 오류");
            }
            return Task.CompletedTask;
        }
    }
}
