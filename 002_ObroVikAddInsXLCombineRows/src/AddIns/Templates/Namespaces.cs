// AddinManager imports these namespaces; a namespace exists only through a type in it.
namespace AddIns.Templates.Ribbon
{
	internal static class RibbonNamespace
	{
	}
}

namespace AddIns.Templates.Statistic.BUSINESS
{
	internal static class BusinessNamespace
	{
	}
}
