/*
 * Declares two COM-visible interfaces with fixed GUIDs: a text control that is given a parent,
 * tokens, text and an integer ID, and the parent through which text changes are reported together
 * with an ID, along with loss of focus.
 */
using System;
using System.Runtime.InteropServices;

namespace ASControls
{
  [Guid("25259A09-120B-4650-9108-A8B8AE7D80D5")]
  [ComVisible(true)]
  public interface IStringControl
  {
    void SetParent(IStringControlParent parent);
    void AddToken(String strToken, String strTokenRunName, string  strTokenCategory);
    void GetText(out String strCurrText);
    void RefreshControl();
    void EnableControl(bool bValue);
    void SetText(string strNewText);
    void ResetTokenList();
    void SetID(int id);

    
  }

  [Guid("42B22735-DE21-4CD4-9B20-CA79E8837518")]
  [ComVisible(true)]
  public interface IStringControlParent
  {
    void TextChanged(string strCurrText, int id);
    void ControlLostFocus();
  }
}
