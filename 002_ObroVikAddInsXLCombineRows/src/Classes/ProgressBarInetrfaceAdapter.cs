/*
 * Lets code written against IProgressControl drive a DevExpress ProgressBarControl by forwarding
 * each member. Minimum, Maximum and Step are read and written on the bar's Properties, while
 * Position lives on the control itself.
 */
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
	#region ProgressBarInetrfaceAdapter For XLCombineRows
	public class ProgressBarInetrfaceAdapter : IProgressControl
	{
		private ProgressBarControl progressBar;

		public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar)
		{
			this.progressBar = AProgressBar;
		}

		#region IProgressControl Members

		public int Minimum
		{
			get
			{
				return this.progressBar.Properties.Minimum;
			}
			set
			{
				this.progressBar.Properties.Minimum = value;
			}
		}

		public int Maximum
		{
			get
			{
				return this.progressBar.Properties.Maximum;
			}
			set
			{
				this.progressBar.Properties.Maximum = value;
			}
		}

		public int Position
		{
			get
			{
				return this.progressBar.Position;
			}
			set
			{
				this.progressBar.Position = value;
			}
		}

		public int Step
		{
			get
			{
				return this.progressBar.Properties.Step;
			}
			set
			{
				this.progressBar.Properties.Step = value;
			}
		}

		/// <summary>
		/// Moves Position forward by the current Step, as the bar itself does.
		/// </summary>
		public void PerformStep()
		{
			this.progressBar.PerformStep();
		}

		#endregion
	}
	#endregion
}
