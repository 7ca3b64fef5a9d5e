/*
 * A labelled text box that holds a double along with its text form, converting between the two
 * through the UnitsSet unit picked by UnitType, or through plain double parsing when no units are
 * set. Setting ValueText parses text into Value, setting Value formats it into text, and both
 * rewrite the box and raise Changed. Changing Units or UnitType only reformats. Edits are
 * committed on Enter or when focus leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autodesk.AdvanceSteel.DotNetRoots.Units;

namespace ASControls
{
  public delegate void ChangedEventHandler(object sender, DblChangedEventArgs e);

  public partial class TextBoxWithUnits : UserControl
  {
    public TextBoxWithUnits()
    {
      InitializeComponent();
    }

    #region Events
    public event ChangedEventHandler Changed;

    #endregion
    #region Properties

    public Label Label
    {
      get { return lbData; }
    }

    // ReSharper disable once ConvertToAutoProperty
    public TextBox TextBox
    {
      get { return tbData; }
    }

    public string LabelText
    {
      get { return (lbData.Content as string); }
      set { lbData.Content = value; }
    }

    private int _prompt = -1;

    public int LabelPrompt
    {
      get { return _prompt; }
      set { 
        _prompt = value; 
      }
    }

    private string _valueText = "<type value here>";

    public string ValueText
    {
      get { return _valueText; }
      set
      {
        _valueText = value;
        // Parsing comes before the event so Changed carries the new number; the box keeps the text
        // as typed rather than a reformatted version.
        DataTextToValue();
        tbData.Text = _valueText;
        if (Changed != null)
          Changed(this, new DblChangedEventArgs() { Value = _value });
      }
    }

    private double _value;
    private Unit.eUnitType _unitType;
    private UnitsSet _units;

    public double Value
    {
      get { return _value; }
      set
      {
        _value = value;
        ValueToDataText();
        tbData.Text = _valueText;
        if (Changed != null)
          Changed(this, new DblChangedEventArgs() { Value = _value });
      }
    }

    public Unit.eUnitType UnitType
    {
      get { return _unitType; }
      set
      {
        _unitType = value;
        // The stored number is not converted; the same Value is redisplayed in the new unit and
        // Changed is not raised.
        ApplyUnitsChange();
      }
    }

    public UnitsSet Units
    {
      get { return _units; }
      set
      {
        _units = value;
        ApplyUnitsChange();
      }
    }
    #endregion

    #region Private
    private void ApplyUnitsChange()
    {
      ValueToDataText();
      tbData.Text = _valueText;
    }

    private void DataTextToValue()
    {
      if (Units != null)
        _value = Units.GetUnit( UnitType).GetDoubleValue(_valueText);
      else
      {
        // With no units, text that fails to parse sets _value to 0, while the box still shows what
        // was typed.
        double.TryParse(_valueText, out _value);
      }
    }

    private void ValueToDataText()
    {
      if (Units != null)
        _valueText = Units.GetUnit( UnitType).GetDisplayString(Value, true, false, false);
      else
      {
        _valueText = Value.ToString();
      }
    }

    private void tbLostFocus(object sender, RoutedEventArgs e)
    {
      ValueText = tbData.Text;
    }

    private void tbKeyDown(object sender, KeyEventArgs e)
    {
      // Enter
      if (e.Key == Key.Enter)
      {
        // This is the same commit that losing focus performs, so pressing Enter and then leaving
        // the box raises Changed twice.
        ValueText = tbData.Text;
      }
    }
    #endregion
  }
}
