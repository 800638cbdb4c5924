/*
 * Declares the public docking enums and delegate types used across the library.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElsaVia.API;

namespace ElsaVia
{
    public enum FloatingDock
    {
        /// <summary>
        /// None is the first member, so it is the default value.
        /// </summary>
        None, Left, Top, Right, Bottom
    };

    /// <summary>
    /// Both parameters are ref, so a handler can read and replace the stored position and dock
    /// edge.
    /// </summary>
    public delegate void ParamStoreHandler(ref Rectangle position, ref FloatingDock dock);

    /// <summary>
    /// Setting cancel to true vetoes the move to the given dock edge.
    /// </summary>
    public delegate void MoveToDockHandler(FloatingDock dock, ref bool cancel);       
}

namespace ElsaVia
{
    public delegate void AsyncHandler(Object param);

    /// <summary>
    /// Office2000 - Office2013
    /// </summary>
    public enum OfficeHostVersion
    {
        /// <summary>
        /// Numbering starts at 1, so zero is not a named version.
        /// </summary>
        v2000 = 1,
        v2002,
        v2003,
        v2007,
        v2010,
        v2013,
    };

    /// <summary>
    /// Office theme for host form
    /// </summary>
    public enum OfficeTheme
    {
        unknown = 0,
        Blue,
        Silver,
        Black,
        White,
        LigtGray,
        DarkGray
    }

    public enum SelectionMode
    {       
        Directly = 0,
        WizardActivate,
        Address

    }
}
