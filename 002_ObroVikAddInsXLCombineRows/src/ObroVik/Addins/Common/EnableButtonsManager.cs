using System.Collections.Generic;
using ObroVik.MSO;
using ObroVik.XL;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// An add-in module whose ribbon buttons the manager enables.
	/// </summary>
	public interface IModule
	{
		void EnableButtons(bool enable);
	}

	/// <summary>
	/// The add-in module loaded by the host, which owns the Excel application events.
	/// </summary>
	public interface IMainModule
	{
		ADXExcelAppEvents GetEvents();
		ADXAddinModule Instance { get; }
	}

	/// <summary>
	/// Keeps the ribbon buttons of the modules added to it enabled whenever a workbook is
	/// activated.
	/// </summary>
	public static class EnableButtonsManager
	{
		private static readonly List<IModule> modules = new List<IModule>();
		private static IMainModule mainModule = null;

		public static void InitializeManager(IMainModule module)
		{
			if (mainModule == module)
				return;

			mainModule = module;
			ADXExcelAppEvents events = module.GetEvents();
			if (events != null)
				events.WorkbookActivate += onWorkbookActivate;
		}

		public static void Add(IModule module)
		{
			if (!modules.Contains(module))
				modules.Add(module);
		}

		private static void onWorkbookActivate(object sender, object hostObj)
		{
			foreach (IModule module in modules)
				module.EnableButtons(true);
		}
	}
}
