/*
 * Declares a void callback type that takes a sender and a Boolean AOnlyRefreshText flag.
 */
using System;
using ObroVik.XL;
using ObroVik.MSO;

namespace XLCombineRows.Actions
{
    public delegate void AfterFillColumnNamesDelegate(Object sender, Boolean AOnlyRefreshText);
}
