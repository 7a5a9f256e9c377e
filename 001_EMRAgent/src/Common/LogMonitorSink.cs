/*
 * Serilog sink that writes each rendered log event, stamped with its time and level, into a
 * RichTextBox. The write runs on the control's UI thread, and older text is trimmed so only the
 * most recent lines remain.
 */
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using System;
using System.Windows.Forms;

namespace EMRAgent.Common
{
    /// <summary>
    /// UI RichTextBox에 실시간 로그 출력하는 Serilog 싱크
    /// </summary>
    public class LogMonitorSink : ILogEventSink
    {
        private readonly RichTextBox _richTextBox;
        private readonly IFormatProvider _formatProvider;

        public LogMonitorSink(RichTextBox richTextBox, IFormatProvider formatProvider = null)
        {
            _richTextBox = richTextBox;
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.MessageTemplate.Render(logEvent.Properties);

            // Invoke runs the append on the thread that owns the control and blocks the logging
            // thread until it finishes.
            _richTextBox.Invoke(new Action(() =>
            {
                _richTextBox.AppendText($"{logEvent.Timestamp:yyyy-MM-dd HH:mm:ss} [{logEvent.Level}] {message}\n");
                _richTextBox.ScrollToCaret();
                // 최대 줄 수 1000줄 유지
                int maxLines = 1000;
                if (_richTextBox.Lines.Length > maxLines)
                {
                    int linesToRemove = _richTextBox.Lines.Length - maxLines;
                    int charIndex = _richTextBox.GetFirstCharIndexFromLine(linesToRemove);
                    _richTextBox.Text = _richTextBox.Text.Substring(charIndex);
                    // 캐럿 위치와 스크롤 조정
                    _richTextBox.SelectionStart = _richTextBox.Text.Length;
                }
            }));
        }
    }
}
