namespace ASControls
{
  /// <summary>
  /// Signature for selection handlers that receive a SelectedEventArgs.
  /// </summary>
  public delegate void SelectedEventHandler(object sender, SelectedEventArgs e);
}
