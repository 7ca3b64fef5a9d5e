/*
 * Carries the new double value that TextBoxWithUnits reports through its Changed event.
 */
using System;

namespace ASControls
{
    public class DblChangedEventArgs : EventArgs
    {
        public double Value { get; set; }
    }
}
