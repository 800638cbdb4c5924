namespace ObroVik.AddIns.XLCombineRows
{
    /// <summary>
    /// Async command
    /// </summary>
    /// <param name="param">Command parameter</param>
    internal delegate void AsyncHandler(object param);
}
