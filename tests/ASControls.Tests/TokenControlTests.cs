/*
 * Shows a form holding the token control and a second text box, then drives the control only
 * through IStringControl. Its child controls are found only to click them and check their state.
 * The Parent double records each callback as text: "id: text" for changes and "lost focus" for
 * leaving. Each test gets a new form, which is disposed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ASControls.Tests
{
  /// <summary>
  /// The token control on a shown form (under Xvfb), driven through IStringControl as a host does.
  /// </summary>
  public class TokenControlTests : IDisposable
  {
    private class Parent : IStringControlParent
    {
      public readonly List<string> Calls = new List<string>();

      public void TextChanged(string strCurrText, int id) => Calls.Add(id + ": " + strCurrText);

      public void ControlLostFocus() => Calls.Add("lost focus");
    }

    private readonly Form _form = new Form();
    private readonly TokenControl _tokenControl = new TokenControl();
    /// <summary>
    /// This text box exists so the focus has another place to go, which makes the token control's
    /// Leave fire.
    /// </summary>
    private readonly TextBox _otherControl = new TextBox { Top = 100 };
    private readonly Parent _parent = new Parent();
    private readonly IStringControl _control;

    public TokenControlTests()
    {
      _form.Controls.Add(_tokenControl);
      _form.Controls.Add(_otherControl);
      // The form is shown first, because controls that are not visible cannot take the focus that
      // the focus test sets.
      _form.Show();
      _control = _tokenControl;
      _control.SetParent(_parent);
      _control.SetID(4);
      _control.AddToken("%NAME%", "Name", "Part");
      _control.AddToken("%LENGTH%", "Length", "Part");
      _control.AddToken("%DATE%", "Date", "Drawing");
    }

    public void Dispose()
    {
      _form.Dispose();
    }

    /// <summary>
    /// The arrow is the token control's only Button, so Single finds it, and its ContextMenuStrip
    /// is the token menu.
    /// </summary>
    private Button ArrowButton => _tokenControl.Controls.OfType<Button>().Single();

    [Fact]
    public void ChosenTokenIsInsertedAtTheCaretAndTheParentTold()
    {
      _control.SetText("Beam  mm");
      // Caret 5 falls between the two spaces of "Beam  mm", so the token lands with a space on
      // each side.
      _tokenControl.Controls.OfType<TextBox>().Single().SelectionStart = 5;

      ArrowButton.PerformClick();
      ToolStripItemCollection categories = ArrowButton.ContextMenuStrip.Items;
      // Categories are expected in the order of their first AddToken, with Part listed once
      // despite holding two tokens.
      Assert.Equal(new[] { "Part", "Drawing" }, categories.Cast<ToolStripItem>().Select(x => x.Text));
      ToolStripItemCollection partTokens = ((ToolStripMenuItem)categories[0]).DropDownItems;
      Assert.Equal(new[] { "Name", "Length" }, partTokens.Cast<ToolStripItem>().Select(x => x.Text));
      // Clicking the second Part item inserts %LENGTH%, which raises TextChanged with id 4.
      partTokens[1].PerformClick();

      string text;
      _control.GetText(out text);
      Assert.Equal("Beam %LENGTH% mm", text);
      // The last call is the insertion's; SetText added its own call earlier.
      Assert.Equal("4: Beam %LENGTH% mm", _parent.Calls.Last());
    }

    [Fact]
    public void ResetTokenListLeavesTheMenuEmpty()
    {
      _control.ResetTokenList();

      // An empty item list means the categories themselves are gone, not only their tokens.
      Assert.Empty(ArrowButton.ContextMenuStrip.Items);
    }

    [Fact]
    public void LeavingTheControlReachesControlLostFocus()
    {
      // Putting the focus inside the control first makes the move to the other box a real leave,
      // not a focus that never entered.
      _tokenControl.Controls.OfType<TextBox>().Single().Focus();
      Assert.DoesNotContain("lost focus", _parent.Calls);

      _otherControl.Focus();

      Assert.Contains("lost focus", _parent.Calls);
    }
  }
}
