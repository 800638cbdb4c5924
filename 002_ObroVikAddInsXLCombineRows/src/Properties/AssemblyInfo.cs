using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("XLCombineRows.Tests")]
