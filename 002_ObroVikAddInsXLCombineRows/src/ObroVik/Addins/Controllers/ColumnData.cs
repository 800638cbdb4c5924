namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// A column of a selected range: its 1-based index in the range and the name it is shown by.
	/// </summary>
	public class ColumnData
	{
		public ColumnData(int index, string name)
		{
			Index = index;
			Name = name;
		}

		public int Index { get; private set; }
		public string Name { get; set; }
		/// <summary>
		/// Free for the user of the list.
		/// </summary>
		public object Tag { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
