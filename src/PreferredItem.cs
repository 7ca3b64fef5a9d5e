/*
 * Wraps any object for display in a list, reading its name and key by reflection from the property
 * names passed in as the display and data paths. Name and Value both return the display property,
 * while Key returns the data property.
 */
using ASRepository;
using System;
using System.Reflection;
using Window = System.Windows.Window;
using Button = System.Windows.Controls.Button;
using MBox = System.Windows.MessageBox;
using MBoxBttns = System.Windows.MessageBoxButton;
using MBoxRes = System.Windows.MessageBoxResult;
using Unit = Autodesk.AdvanceSteel.DotNetRoots.Units.Unit;

namespace ASControls
{
    class PreferredItem
    {
        private bool   _bPreferred;
        private string _strDataPath;
        private string _strDisplayPath;
        private object _obj;

        public object Name
        {
            get
            {
                // The property is looked up by name on every read; if the path names no public
                // property, GetProperty returns null and this line throws NullReferenceException.
                return _obj.GetType().GetProperty(_strDisplayPath).GetValue(_obj);
            }

        }

        /// <summary>
        /// Throws when the display property holds null.
        /// </summary>
        public override string ToString() => Name.ToString();

        public object Value
        {
            get
            {
                return Name;
            }

        }
        public object Key
        {
            get
            {
                // Same reflection lookup as Name, but through the data path.
                return _obj.GetType().GetProperty(_strDataPath).GetValue(_obj);
            }

        }

        public object Object { get { return _obj; } }

        public PreferredItem( object obj, bool bPreferred, string strDisplayPath, string strDataPath)
        {
            _obj = obj;
            _bPreferred = bPreferred;
            _strDisplayPath = strDisplayPath;
            _strDataPath = strDataPath;
        }
    }
}
