namespace ObroVik.AddIns.Common.XL.Templates.Service
{
	// AdxThreadInfo.cs imports this namespace; a namespace exists only through a type in it.
	internal static class ServiceNamespace
	{
	}
}
