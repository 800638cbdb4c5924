using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using Ixnenex.Common;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// What the licence check needs to know about an add-in: the type of its licence object, its
	/// product strings (ProductName, ProductProtKey, ProductKeyPrefix, ProductHomePage,
	/// ProductBuyPage), the owner window of its dialogs, its assembly and its icon.
	/// </summary>
	public class AdxThreadInfoProperties
	{
		public Type LoaderType { get; private set; }
		public ResourceManager Strings { get; private set; }
		public object Owner { get; private set; }
		public Assembly Assembly { get; private set; }
		public Icon Icon { get; private set; }

		public void Init(Type loaderType, ResourceManager strings, object owner, Assembly assembly, Icon icon, IxnenexAddinBuyNowUrlCode buyNowUrlCode)
		{
			LoaderType = loaderType;
			Strings = strings;
			Owner = owner;
			Assembly = assembly;
			Icon = icon;
		}
	}
}
