/*
 * Fills a combo tree with weld entries read from the "WeldType" and "CombiWelding" tables, places
 * the ones listed as preferred for the weld-type class into a separate list, and tracks the
 * integer key of whatever gets picked. FillCombo rebuilds both lists from scratch, sorts them by
 * display text, hands them to SetComboItems and reselects the entry whose key is held in
 * _selItemKey. ItemSelected maps the picked display text back to a key and raises Changed. The
 * Loaded handler runs the fill before turning selection tracking on.
 */
using DotNetRoots.BaseControls.Utils;
using ASRepository;
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;

namespace ASControls
{
  public class WeldComboBox : ASComboTreeControl
  {
    public WeldComboBox()
      : base()
    {
      _weldsData = new List<KeyVal<int, string>>();
      _preferredWeldsData = new List<KeyVal<int, string>>();

      Loaded += WeldComboBox_Loaded;

    }

    /// <summary>
    /// Subscribing after FillCombo keeps any selection made during the fill from reaching
    /// ItemSelected. Loaded comes again each time the combo is loaded again, so the handler is
    /// taken off first and stays subscribed once.
    /// </summary>
    private void WeldComboBox_Loaded(object sender, RoutedEventArgs e)
    {
      Selected -= ItemSelected;
      FillCombo();

      Selected += ItemSelected;
    }

    public void FillCombo()
    {
      try
      {
        _weldsData.Clear();
        _preferredWeldsData.Clear();
        foreach (System.Data.DataRow row in AstorBase.Instance.ReadTable("WeldType").Rows)
        {
          // Column 0 is cast to int as the key and column 1 to string as the display text; a row
          // of other types throws, and the empty catch ends the fill with whatever was added so
          // far.
          _weldsData.Add(new KeyVal<int, string>((int)row[0], (String)row[1]));
        }

        foreach (System.Data.DataRow row in AstorBase.Instance.ReadTable("CombiWelding").Rows)
        {
          _weldsData.Add(new KeyVal<int, string>((int)row[0], (String)row[1]));
        }

        foreach ( var item in DBUtils.getPreferredItemsKeys((int)VB.ClassesEnum.PREF_WELD_TYPE))
        {
          int prefKeyVal = -1;
          // Preferred keys arrive as strings, so ones that fail to parse or parse to 0 are
          // skipped, and a key with no matching weld entry is dropped. When both tables hold the
          // same key, FindLast resolves it to the CombiWelding row.
          if (Int32.TryParse(item, out prefKeyVal) && prefKeyVal != 0)
          {
            KeyVal<int, string> prefItem = _weldsData.FindLast(x => x.Key == prefKeyVal);
            if (prefItem != null && !_preferredWeldsData.Contains(prefItem))
              _preferredWeldsData.Add(prefItem);
          }

        }
        // sort preferred items
        _preferredWeldsData.Sort((x, y) => string.Compare(x.Value, y.Value));
        // sort rest of items
        _weldsData.Sort((x, y) => string.Compare(x.Value, y.Value));
        DisplayPath = "Value";
        ValuePath = "Key";

        SetComboItems(_weldsData, _preferredWeldsData);
        // select last edited
        var lastSelected = _weldsData.FindLast(x => x.Key == _selItemKey);
        SelectItem(lastSelected);

      }
      catch (Exception e)
      {}
    }



    #region Events

    public delegate void ChangedDelegate(object sender, EventArgs e);

    public event ChangedDelegate Changed;

    #endregion Events

    /// <summary>
    /// Setting this before loading decides which entry FillCombo selects; it does not raise Changed
    /// or select anything by itself.
    /// </summary>
    public int SelectedItemKey { get => _selItemKey; set => _selItemKey = value; }

    private void ItemSelected(object sender, SelectedEventArgs e)
    {
      if (e.Value != null)
      {
        // The lookup is by display text, so when two entries share a name the later one in sorted
        // order supplies the key.
        var selectedItem = _weldsData.FindLast(x => x.Value == e.Value.ToString());
        if (selectedItem != null)
        {
          _selItemKey = selectedItem.Key;

          if (_bEventsEnabled)
            if (Changed != null)
            {
              Changed(this, null);
            }
        }
      }
    }


    private int _selItemKey = -1;
    private bool _bEventsEnabled = true;


    private List<KeyVal<int, string>> _weldsData;
    private List<KeyVal<int, string>> _preferredWeldsData;

  }
}
