// Stands in for the host CAD program's API: display units, each a factor and a symbol.
using System.Globalization;

namespace Autodesk.AdvanceSteel.DotNetRoots.Units
{
  public class Unit
  {
    public enum eUnitType { Length, Angle }

    private readonly double _factor;
    private readonly string _symbol;

    internal Unit(double factor, string symbol)
    {
      _factor = factor;
      _symbol = symbol;
    }

    /// <summary>
    /// The stored number of a display such as "25.4 mm"; 0 where the text holds no number.
    /// </summary>
    public double GetDoubleValue(string text)
    {
      double shown;
      double.TryParse(text.Replace(_symbol, ""), NumberStyles.Float, CultureInfo.CurrentCulture, out shown);
      return shown / _factor;
    }

    /// <summary>
    /// The display of a stored number. The host's two other formatting flags are not modelled.
    /// </summary>
    public string GetDisplayString(double value, bool withSymbol, bool flag2, bool flag3)
    {
      string shown = (value * _factor).ToString(CultureInfo.CurrentCulture);
      return withSymbol ? shown + " " + _symbol : shown;
    }
  }

  /// <summary>
  /// Lengths in millimetres, angles in degrees over a stored radian.
  /// </summary>
  public class UnitsSet
  {
    public Unit GetUnit(Unit.eUnitType type)
    {
      return type == Unit.eUnitType.Angle ? new Unit(180 / System.Math.PI, "°") : new Unit(1, "mm");
    }
  }
}
