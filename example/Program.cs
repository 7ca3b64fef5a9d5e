/*
 * Prints the keys of the preferred weld types, then runs a form holding a token control. The
 * control's parent writes each text change and each loss of focus to the console.
 */
using System;
using System.Windows.Forms;
using ASControls;
using ASRepository;

namespace Example
{
  /// <summary>
  /// Does the host's part: looks up the preferred weld types, then shows a token control and
  /// prints what it tells its parent.
  /// </summary>
  static class Program
  {
    /// <summary>
    /// Receives the control's callbacks. The id passed to TextChanged is the one set with SetID,
    /// here 1.
    /// </summary>
    private class ConsoleParent : IStringControlParent
    {
      public void TextChanged(string strCurrText, int id) => Console.WriteLine("TextChanged(\"" + strCurrText + "\", " + id + ")");

      public void ControlLostFocus() => Console.WriteLine("ControlLostFocus()");
    }

    [STAThread]
    static void Main()
    {
      Console.WriteLine("Preferred weld type keys: " + string.Join(", ", DBUtils.getPreferredItemsKeys((int)VB.ClassesEnum.PREF_WELD_TYPE)));

      var tokenControl = new TokenControl() { Dock = DockStyle.Top };
      IStringControl control = tokenControl;
      // The parent and id are set before SetText, so the change made by SetText("Beam ") already
      // prints TextChanged("Beam ", 1).
      control.SetParent(new ConsoleParent());
      control.SetID(1);
      control.AddToken("%NAME%", "Name", "Part");
      control.AddToken("%LENGTH%", "Length", "Part");
      control.AddToken("%DATE%", "Date", "Drawing");
      control.SetText("Beam ");

      var form = new Form() { Text = "ASControls example" };
      form.Controls.Add(tokenControl);
      // The button gives the focus somewhere to go, so tabbing or clicking away prints
      // ControlLostFocus().
      form.Controls.Add(new Button() { Text = "Move the focus here", Dock = DockStyle.Bottom });
      Application.Run(form);
    }
  }
}
