/*
 * Describes a progress indicator with a Minimum to Maximum range, a current Position, and a Step
 * that PerformStep applies.
 */
namespace ObroVik.AddIns.XLCombineRows.Classes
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
