/*
 * A ToolTipControl whose leading control is a DevExpress CheckEdit, so a caption becomes a
 * checkbox beside the picture tip. The base constructor calls InitControls, which creates and
 * wires the CheckEdit. Its CheckedChanged is then re-raised as this class's CheckedChanged, with
 * this panel as sender and the new Checked state.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	public class CheckEditToolTip : ToolTipControl
	{
		public CheckEditToolTip()
		{
		}

		protected override void InitControls()
		{
			this.advControl = new CheckEdit();
			(this.advControl as CheckEdit).CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
			(this.advControl as CheckEdit).Properties.AutoWidth = true;
			(this.advControl as CheckEdit).Checked = false;
		}

		CheckStyles checkStyle = (CheckStyles) (-2);

		public CheckStyles CheckStyle 
		{
			get
			{
				return checkStyle;
			}
			set
			{
				// With no control, the value is dropped and the field keeps its old value.
				if (this.advControl != null) 
				{
					this.checkStyle = value;
					(this.advControl as CheckEdit).Properties.CheckStyle = value;
				}
			} 
		}

		private Action<object, bool> checkedChanged;
		/// <summary>
		/// Fires when the checkbox changes its value
		/// </summary>
		public event Action<object, bool> CheckedChanged
		{
			add
			{
				Action<object, bool> previous;
				Action<object, bool> current = this.checkedChanged;
				// Lock-free add: if another thread changed the delegate between the read and
				// CompareExchange, the loop retries with the newer value, so no handler is lost.
				do
				{
					previous = current;
					Action<object, bool> updated = (Action<object, bool>)System.Delegate.Combine(previous, value);
					current = System.Threading.Interlocked.CompareExchange<Action<object, bool>>(ref this.checkedChanged, updated, previous);

				} while ((System.Object)current != (System.Object)previous);
			}
			remove
			{
				Action<object, bool> previous;
				Action<object, bool> current = this.checkedChanged;
				do
				{
					previous = current;
					Action<object, bool> updated = (Action<object, bool>)System.Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange<Action<object, bool>>(ref this.checkedChanged, updated, previous);

				} while ((System.Object)current != (System.Object)previous);
			}
		}

		public bool Checked
		{
			get
			{
				// Reports false when no control exists.
				return (this.advControl != null) && (this.advControl as CheckEdit).Checked;
			}
			set
			{
				if (this.advControl != null)
				{
					(this.advControl as CheckEdit).Checked = value;
				}
			}
		}

		private void OnCheckedChanged(object sender, System.EventArgs e)
		{
			if (this.checkedChanged != null)
				checkedChanged(this, this.Checked);
		}

	}
}
