// 替代品：代替 Rubyer WPF 控件库（此处无法获得）中的 DateTimePicker。
// Chect 只读取其 Text，并按 yyyy-MM-dd-HH:mm 解析，故时间直接在此输入。
using System.Windows.Controls;

namespace Rubyer
{
    public class DateTimePicker : TextBox
    {
    }
}
