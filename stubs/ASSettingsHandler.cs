// Stands in for the host CAD program's API: its settings, kept in the registry (in files under Mono).
using Microsoft.Win32;

namespace Autodesk.AdvanceSteel.ASSettings
{
  public class ASSettingsHandler
  {
    public static ASSettingsHandler Instance { get; } = new ASSettingsHandler();

    /// <summary>
    /// The stored value, or defaultValue where the key or the value is not stored.
    /// </summary>
    public object GetValue(string keyName, string valueName, object defaultValue)
    {
      return Registry.GetValue(keyName, valueName, defaultValue) ?? defaultValue;
    }
  }
}
