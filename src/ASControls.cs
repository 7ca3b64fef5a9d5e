using System.Windows;
using System.Windows.Forms;


using Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;

using Microsoft.Win32;
using ASSettingsDB = Autodesk.AdvanceSteel.ASSettings.ASSettingsHandler;


namespace ASControls
{
}
