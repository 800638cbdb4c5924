using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates
{
	public delegate void ProgressMethod(ProgressValueArgs e);

	/// <summary>
	/// What a method run by ProgressForm sees: it sets MaxValue and position, calls
	/// UpdatePosition for each step done and stops when Cancel turns true.
	/// </summary>
	public class ProgressValueArgs
	{
		private readonly ProgressForm form;
		private int lastEvents;

		public int position;

		internal ProgressValueArgs(ProgressForm form, object param)
		{
			this.form = form;
			Param = param;
		}

		public object Param { get; private set; }
		public int MaxValue { get; set; }
		public bool Cancel { get; internal set; }

		/// <summary>
		/// Counts one step, shows it, and lets the dialog answer the user (about ten times a
		/// second), so a click on Cancel reaches Cancel.
		/// </summary>
		public void UpdatePosition()
		{
			position++;
			form.ShowPosition(position, MaxValue);

			if (Math.Abs(Environment.TickCount - lastEvents) >= 100)
			{
				lastEvents = Environment.TickCount;
				Application.DoEvents();
			}
		}
	}

	/// <summary>
	/// A modal dialog with a progress bar that runs a method. The method runs on the UI thread
	/// (the host's objects and the forms the method updates live there); the dialog answers
	/// while the method calls UpdatePosition.
	/// </summary>
	public class ProgressForm : Form
	{
		private readonly ProgressBar progressBar;
		private readonly System.Windows.Forms.Button buttonCancel;
		private ProgressMethod method;
		private ProgressValueArgs args;
		private Exception error;
		private bool running;

		private ProgressForm(string title, bool canCancel)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ControlBox = canCancel;
			ClientSize = new Size(360, 86);

			progressBar = new ProgressBar();
			progressBar.SetBounds(12, 14, 336, 22);

			buttonCancel = new System.Windows.Forms.Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.SetBounds(273, 50, 75, 25);
			buttonCancel.Visible = canCancel;
			buttonCancel.Click += onButtonCancel_Click;

			Controls.Add(progressBar);
			Controls.Add(buttonCancel);
			CancelButton = buttonCancel;
		}

		/// <summary>
		/// Shows the dialog, runs the method and closes the dialog when it returns: OK, or Cancel
		/// when the user cancelled. An exception of the method is thrown again here.
		/// </summary>
		public static DialogResult DialogExecuteThread(ProgressMethod method, bool canCancel, object param, string title)
		{
			using (ProgressForm form = new ProgressForm(title, canCancel))
			{
				form.method = method;
				form.args = new ProgressValueArgs(form, param);

				IWin32Window owner = param as IWin32Window ?? Form.ActiveForm;
				DialogResult result = (owner != null) ? form.ShowDialog(owner) : form.ShowDialog();

				if (form.error != null)
					ExceptionDispatchInfo.Capture(form.error).Throw();
				return form.args.Cancel ? DialogResult.Cancel : result;
			}
		}

		internal void ShowPosition(int position, int maxValue)
		{
			if (progressBar.Maximum != Math.Max(1, maxValue))
				progressBar.Maximum = Math.Max(1, maxValue);
			progressBar.Value = Math.Max(0, Math.Min(position, progressBar.Maximum));
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			BeginInvoke(new MethodInvoker(run));
		}

		private void run()
		{
			running = true;
			try
			{
				method(args);
			}
			catch (Exception theErr)
			{
				error = theErr;
			}
			finally
			{
				running = false;
			}
			DialogResult = args.Cancel ? DialogResult.Cancel : DialogResult.OK;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Closing while the method runs only asks it to stop; the dialog closes when it
			// returns.
			if (running)
			{
				args.Cancel = true;
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		private void onButtonCancel_Click(object sender, EventArgs e)
		{
			args.Cancel = true;
		}
	}
}
