using System;

namespace ASControls
{
  /// <summary>
  /// Carries the Value of the entry that was selected, null where none is.
  /// </summary>
  public class SelectedEventArgs : EventArgs
  {
    public object Value { get; set; }
  }

  /// <summary>
  /// Signature for selection handlers that receive a SelectedEventArgs.
  /// </summary>
  public delegate void SelectedEventHandler(object sender, SelectedEventArgs e);
}
