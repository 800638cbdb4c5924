/*
 * Warning exception carrying a message. It adds only a distinct type over EAdxExcelAddinWarning,
 * so callers can catch it separately.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    [ComVisible(false)]
    public class EDRETooManyKeyColumnsWarning : EAdxExcelAddinWarning
    {
        public EDRETooManyKeyColumnsWarning(string message)
            : base(message)
        {
        }
    }
}
