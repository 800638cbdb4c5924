using System.Collections.Generic;
using ObroVik.AddIns.Common;

namespace AddIns.Templates.Statistic
{
	public enum Addin
	{
		CombineRows
	}

	/// <summary>
	/// How often an add-in was started and how often it finished its work.
	/// </summary>
	public class StatisticItem
	{
		public int Start { get; set; }
		public int Finish { get; set; }
	}

	/// <summary>
	/// The usage counters of the add-ins, kept under HKEY_CURRENT_USER, one subkey per add-in.
	/// An add-in's counters are read on first use and written by Save.
	/// </summary>
	public class Statistic
	{
		private const string StatisticKey = @"Software\Add-in Express\Statistic\";

		private static Statistic instance = null;
		private readonly Dictionary<Addin, StatisticItem> items = new Dictionary<Addin, StatisticItem>();

		public static Statistic GetInstance()
		{
			if (instance == null)
				instance = new Statistic();
			return instance;
		}

		public StatisticItem this[Addin addin]
		{
			get
			{
				StatisticItem item;
				if (!items.TryGetValue(addin, out item))
				{
					item = new StatisticItem();
					item.Start = adxRegSettings.RegGetIntValue(StatisticKey + addin, "Start", 0);
					item.Finish = adxRegSettings.RegGetIntValue(StatisticKey + addin, "Finish", 0);
					items.Add(addin, item);
				}
				return item;
			}
		}

		public void Save()
		{
			foreach (KeyValuePair<Addin, StatisticItem> item in items)
			{
				adxRegSettings.RegSetIntValue(StatisticKey + item.Key, "Start", item.Value.Start);
				adxRegSettings.RegSetIntValue(StatisticKey + item.Key, "Finish", item.Value.Finish);
			}
		}
	}
}
