/*
 * Wraps a text box and an arrow button that opens a context menu of tokens, with one submenu per
 * category; a chosen token is spliced into the text at the caret. Each change of the text box's
 * text, whether typed, set with SetText or made by inserting a token, goes to the parent from
 * SetParent with the id from SetID. Leaving the control reports the loss of focus. Until a parent
 * is set, both notifications are dropped.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ASControls
{
  /// <summary>
  /// A text box beside an arrow button whose menu holds the tokens given with AddToken, one
  /// submenu per category; choosing one inserts the token at the caret. The parent handed in with
  /// SetParent is told of each change of the text and of the focus leaving the control.
  /// </summary>
  [Guid("7F72FD2A-D25F-4685-BE40-729E2D611B02")]
  [ComVisible(true)]
  public class TokenControl : UserControl, IStringControl
  {
    public TokenControl()
    {
      _textBox.Dock = DockStyle.Fill;
      _textBox.TextChanged += TextBox_TextChanged;

      _arrowButton.Dock = DockStyle.Right;
      // The button's width is the single-line text box height, making it square; the control's own
      // Height below takes the same value.
      _arrowButton.Width = _textBox.Height;
      _arrowButton.Image = Properties.Resources.TokenControlArrow;
      // Assigning the menu as the button's ContextMenuStrip lets a right click open it, and the
      // click handler opens it for a left click.
      _arrowButton.ContextMenuStrip = _tokenMenu;
      _arrowButton.Click += ArrowButton_Click;

      Controls.Add(_textBox);
      Controls.Add(_arrowButton);
      Height = _textBox.Height;
      Leave += TokenControl_Leave;
    }

    public void SetParent(IStringControlParent parent)
    {
      _parent = parent;
    }

    public void AddToken(String strToken, String strTokenRunName, string strTokenCategory)
    {
      // Categories match by exact text, so a second "Part" token joins the existing submenu. A new
      // category is appended, which keeps categories in the order first seen.
      var category = _tokenMenu.Items.OfType<ToolStripMenuItem>().FirstOrDefault(x => x.Text == strTokenCategory);
      if (category == null)
      {
        category = new ToolStripMenuItem(strTokenCategory);
        _tokenMenu.Items.Add(category);
      }
      // The lambda captures strToken, so each item inserts its own token. Duplicate names are not
      // checked and would add a second item.
      category.DropDownItems.Add(strTokenRunName, null, (sender, e) => InsertToken(strToken));
    }

    public void GetText(out String strCurrText)
    {
      strCurrText = _textBox.Text;
    }

    public void RefreshControl()
    {
      Refresh();
    }

    public void EnableControl(bool bValue)
    {
      Enabled = bValue;
    }

    public void SetText(string strNewText)
    {
      _textBox.Text = strNewText;
    }

    public void ResetTokenList()
    {
      // Clearing the top-level items drops every category and the tokens under them; AddToken then
      // builds categories anew.
      _tokenMenu.Items.Clear();
    }

    public void SetID(int id)
    {
      _id = id;
    }

    private void InsertToken(string token)
    {
      // Example: for "Beam  mm" with the caret at 5, the text becomes "Beam %LENGTH% mm" and the
      // caret moves to 13, just past the token. Any selected text is kept, and the token goes
      // before it.
      int caret = _textBox.SelectionStart;
      _textBox.Text = _textBox.Text.Insert(caret, token);
      _textBox.SelectionStart = caret + token.Length;
    }

    private void ArrowButton_Click(object sender, EventArgs e)
    {
      // The menu opens at the button's lower left corner, in the button's coordinates.
      _tokenMenu.Show(_arrowButton, new Point(0, _arrowButton.Height));
    }

    private void TextBox_TextChanged(object sender, EventArgs e)
    {
      if (_parent != null)
        _parent.TextChanged(_textBox.Text, _id);
    }

    /// <summary>
    /// Leave fires when the focus moves from the text box or button to a control outside this one.
    /// </summary>
    private void TokenControl_Leave(object sender, EventArgs e)
    {
      if (_parent != null)
        _parent.ControlLostFocus();
    }

    private readonly TextBox _textBox = new TextBox();
    private readonly Button _arrowButton = new Button();
    private readonly ContextMenuStrip _tokenMenu = new ContextMenuStrip();
    private IStringControlParent _parent;
    private int _id;
  }
}
