using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ASControls
{
  /// <summary>
  /// A combo box of PreferredItem entries: the preferred objects first, then all objects. Each
  /// entry shows the DisplayPath property of its object and keys on the ValuePath property.
  /// </summary>
  public class ASComboTreeControl : ComboBox
  {
    public ASComboTreeControl()
      : base()
    {
      SelectionChanged += ASComboTreeControl_SelectionChanged;
    }

    public event SelectedEventHandler Selected;

    public string DisplayPath { get; set; }

    public string ValuePath { get; set; }

    public void SetComboItems(IEnumerable items, IEnumerable preferredItems)
    {
      var entries = new List<PreferredItem>();
      foreach (object obj in preferredItems)
        entries.Add(new PreferredItem(obj, true, DisplayPath, ValuePath));

      _allItems = new List<PreferredItem>();
      foreach (object obj in items)
        _allItems.Add(new PreferredItem(obj, false, DisplayPath, ValuePath));

      entries.AddRange(_allItems);
      ItemsSource = entries;
    }

    /// <summary>
    /// Selects the entry of the given object among all items, not its preferred copy. Null, or an
    /// object that is not there, leaves nothing selected.
    /// </summary>
    public void SelectItem(object item)
    {
      SelectedItem = _allItems.Find(x => x.Object == item);
    }

    private void ASComboTreeControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (Selected != null)
        Selected(this, new SelectedEventArgs() { Value = (SelectedItem as PreferredItem)?.Value });
    }

    private List<PreferredItem> _allItems = new List<PreferredItem>();
  }
}
