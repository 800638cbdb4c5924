using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// Binds the range items of a form to the host: it tells the items when the form is shown,
	/// activated and closed, passes their events on, and keeps the range that was selected when
	/// the form was opened.
	/// </summary>
	[ToolboxItem(false)]
	public class SelectRangeController : Component
	{
		private readonly SelectRangeControllerItemCollection items;
		private Form parentForm;
		private Excel.Range startRange;

		public event AddressChangedEventHandler ItemAddressChanged;
		public event HeaderRowsCountChangedEventHandler ItemHeaderRowsCountChanged;

		public SelectRangeController()
		{
			items = new SelectRangeControllerItemCollection(this);
		}

		public SelectRangeControllerItemCollection Items
		{
			get { return items; }
		}

		/// <summary>
		/// True lets only the item whose editor has the focus follow the host's selection.
		/// </summary>
		public bool IsSelectionManagerOnlyForFocused { get; set; }
		public Icon MessagesIcon { get; set; }
		public string MessagesTitle { get; set; }

		/// <summary>
		/// The form of the items. Setting it takes the host's current selection as the range to
		/// restore.
		/// </summary>
		public Form ParentForm
		{
			get { return parentForm; }
			set
			{
				if (parentForm != null)
				{
					parentForm.Shown -= onParentForm_Shown;
					parentForm.Activated -= onParentForm_Activated;
					parentForm.FormClosed -= onParentForm_FormClosed;
				}
				parentForm = value;
				if (parentForm != null)
				{
					parentForm.Shown += onParentForm_Shown;
					parentForm.Activated += onParentForm_Activated;
					parentForm.FormClosed += onParentForm_FormClosed;
					startRange = SelectRangeControllerItem.GetSelectionRange();
				}
			}
		}

		/// <summary>
		/// Selects again the range that was selected when the form was opened.
		/// </summary>
		public void RestoreStartRange()
		{
			if (startRange == null)
				return;
			foreach (SelectRangeControllerItem item in items)
				item.IgnoreSelectionChange = true;
			try
			{
				SelectedRangeInfo.SelectRange(startRange);
			}
			catch
			{
				// The range is gone (its sheet or workbook was closed): nothing to restore.
			}
			finally
			{
				foreach (SelectRangeControllerItem item in items)
					item.IgnoreSelectionChange = false;
			}
		}

		internal void OnItemAddressChanged(SelectRangeControllerItem item, AddressChangedEventArgs e)
		{
			if (ItemAddressChanged != null)
				ItemAddressChanged(item, e);
		}

		internal void OnItemHeaderRowsCountChanged(SelectRangeControllerItem item, HeaderRowsCountChangedEventArgs e)
		{
			if (ItemHeaderRowsCountChanged != null)
				ItemHeaderRowsCountChanged(item, e);
		}

		private void onParentForm_Shown(object sender, EventArgs e)
		{
			foreach (SelectRangeControllerItem item in items)
				item.StartFollowing();
		}

		private void onParentForm_Activated(object sender, EventArgs e)
		{
			foreach (SelectRangeControllerItem item in items)
				item.OnFormActivated();
		}

		private void onParentForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			foreach (SelectRangeControllerItem item in items)
				item.StopFollowing();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (SelectRangeControllerItem item in items)
					item.StopFollowing();
				ParentForm = null;
			}
			base.Dispose(disposing);
		}
	}

	public class SelectRangeControllerItemCollection : IEnumerable<SelectRangeControllerItem>
	{
		private readonly SelectRangeController controller;
		private readonly List<SelectRangeControllerItem> list = new List<SelectRangeControllerItem>();

		internal SelectRangeControllerItemCollection(SelectRangeController controller)
		{
			this.controller = controller;
		}

		public int Add(SelectRangeControllerItem item)
		{
			item.Controller = controller;
			list.Add(item);
			return list.Count - 1;
		}

		public IEnumerator<SelectRangeControllerItem> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
