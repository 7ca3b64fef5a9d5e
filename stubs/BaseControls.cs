// Stands in for the host CAD program's API: its base controls' key and value pair, and its
// repository's class numbers.
namespace DotNetRoots.BaseControls.Utils
{
  public class KeyVal<TKey, TValue>
  {
    public KeyVal(TKey key, TValue value)
    {
      Key = key;
      Value = value;
    }

    public TKey Key { get; }
    public TValue Value { get; }
  }
}

namespace ASRepository
{
  public static class VB
  {
    /// <summary>
    /// Preferred-sizes categories; the sample database assigns weld types to category 2.
    /// </summary>
    public enum ClassesEnum { PREF_WELD_TYPE = 2 }
  }
}
