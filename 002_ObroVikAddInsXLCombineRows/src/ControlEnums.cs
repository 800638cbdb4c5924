/*
 * Declares option sets for where combined data goes, how it is pasted, how sheets are
 * consolidated, and a control's visual state. The first three enums start at 1, so a default zero
 * value matches none of their members.
 */
namespace ObroVik.AddIns.XLCombineRows
{
    public enum CopyDestination
    {
        coNewWorksheet = 1,
        coNewWorkbook = 2,
        coExistingWorksheet = 3,
    }

    public enum CopyPasteMode
    {
        PasteAll = 1,
        PasteValues = 2,
        PasteLinks = 3,
    }

    public enum ConsolidationMode
    {
        ConsolidateToOneSheet = 1,
        CopyToOneSheet = 2,
        CopyToOneSheetPerBook = 3,
        CopyAndGroupSameNameSheet = 4,
        CopySheetsToOneBook = 5
    }

    internal enum ControlState
    {
        isUp,
        isFocused,
        isPressed
    }
}
