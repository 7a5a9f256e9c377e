using System;
using System.Linq;
using DevExpress.XtraEditors;
using EMRAgent.Common;

namespace EMRAgent.Helpers
{
    /// <summary>
    /// 콤보박스 항목: 화면에는 Text, 값은 Value
    /// </summary>
    public class ComboItem<T>
    {
        public T Value { get; set; }
        public string Text { get; set; }

        public override string ToString() => Text;
    }

    public static class ComboBoxEditHelper
    {
        /// <summary>
        /// Enum의 모든 값을 표시이름(Display)으로 추가한다.
        /// </summary>
        public static void AddComboBoxEditEnum<T>(this ComboBoxEdit cbo) where T : struct, Enum
        {
            foreach (T value in Enum.GetValues(typeof(T)))
                cbo.Properties.Items.Add(new ComboItem<T> { Value = value, Text = value.GetEnumDisplay() });
        }

        /// <summary>
        /// 값이 같은 항목을 선택한다.
        /// </summary>
        public static void FindComboBoxEdit<T>(this ComboBoxEdit cbo, T value) where T : struct, Enum
        {
            cbo.SelectedItem = cbo.Properties.Items.OfType<ComboItem<T>>().FirstOrDefault(x => x.Value.Equals(value));
        }

        /// <summary>
        /// 선택된 항목 (선택이 없으면 null)
        /// </summary>
        public static ComboItem<T> GetComboBoxEditEnum<T>(this ComboBoxEdit cbo) where T : struct, Enum
        {
            return cbo.SelectedItem as ComboItem<T>;
        }
    }
}
