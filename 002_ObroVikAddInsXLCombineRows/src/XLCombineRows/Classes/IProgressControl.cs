/*
 * Declares a progress indicator contract with Minimum, Maximum, Position and Step values and a
 * PerformStep method.
 */
using Microsoft.Win32;

namespace XLCombineRows.Classes
{
  public interface IProgressControl
  {
    int Minimum { get; set; }
    int Maximum { get; set; }
    int Position { get; set; }
    int Step { get; set; }
    void PerformStep();
  }
}
