using System.Windows;
using System.Windows.Forms;


using Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;
using Autodesk.AdvanceSteel.DatabaseAccess;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.DotNetRoots.Graphics;

using Microsoft.Win32;
using Autodesk.AdvanceSteel.ASSettingsControls;
using ASSettingsDB = Autodesk.AdvanceSteel.ASSettings.ASSettingsHandler;


namespace ASControls
{
}
