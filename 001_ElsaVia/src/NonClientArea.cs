/*
 * Draws a custom window frame for a FloatingForm and runs queued callbacks on the thread that owns
 * a hidden window. NonClientArea receives the owner's non-client messages through ProcessMessage.
 * WM_NCCALCSIZE shrinks the client rectangle, rebuilds the frame parts and renders the whole frame
 * into a cached bitmap. WM_NCPAINT and WM_NCACTIVATE copy that bitmap onto the window DC around
 * the client area, and the hit-test and mouse messages map points to parts and update the close
 * button's state. A state change sets the shared canvasChanged flag, which makes the mouse
 * handlers re-render the frame and send WM_NCPAINT. AsyncDispatcher keeps pending callbacks keyed
 * by an increasing id and runs each one when its registered message comes back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using API = ElsaVia.API;
using WinAPI = ElsaVia.API.WinAPI;

namespace ElsaVia
{
	/// <summary>
	/// Pairs a queued callback with its argument and with the id that the posted message carries
	/// back to AsyncDispatcher.
	/// </summary>
	internal class AsyncProc
	{
		internal string Name { get; private set; }
		internal AsyncHandler Action { get; private set; }
		internal object Param { get; private set; }
		internal int ID { get; private set; }

		internal AsyncProc(string name, AsyncHandler action, object param, int id)
		{
			this.Name = name;
			this.ID = id;
			this.Action = action;
			this.Param = param;
		}
	}

	public class AsyncDispatcher : NativeWindow
	{
		/// <summary>
		/// Raised for the registered message when wParam is anything other than the callback
		/// command; it receives wParam as an int and lParam unchanged.
		/// </summary>
		internal event Action<int, IntPtr> OnPostCommand;

		IntPtr thisHandle = IntPtr.Zero;

		/// <summary>
		/// Pending callbacks, added by PostCallback and removed by ExecuteCallback after they run,
		/// so an id whose message never arrives stays in the list.
		/// </summary>
		List<AsyncProc> asyncCallBacks = null;
		uint messageID = 0;
		/// <summary>
		/// A wParam with this value means "run the callback whose id is in lParam"; any other
		/// wParam goes to OnPostCommand.
		/// </summary>
		uint callbackCommand = 0xc00;
		/// <summary>
		/// Next id to hand out; it starts at 1 and wraps back to 1 before reaching int.MaxValue.
		/// </summary>
		int procID = 1;

		object lockObject = new object();

		public AsyncDispatcher()
		{
			CreateParams cp = new CreateParams();
			cp.Caption = string.Empty;
			// The handle is created here and cached in thisHandle, so delay threads can post to it
			// without going through the NativeWindow.
			this.CreateHandle(cp);
			thisHandle = this.Handle;
			asyncCallBacks = new List<AsyncProc>();
			// Registering by name gives a message number that every caller registering the same
			// string shares, so it cannot clash with the fixed WM_ values.
			messageID = WinAPI.RegisterWindowMessage("WM_AB_COMMAND");
		}
		public void Dispose()
		{
			WinAPI.DestroyWindow(this.Handle);
		}
		void ExecuteCallback(int id)
		{
			// Looks the callback up by id rather than by position because delayed callbacks can
			// arrive out of order; an unknown id, such as one already run, does nothing.
			AsyncProc ap = asyncCallBacks.FirstOrDefault(e => { return e.ID == id; });
			if (ap != null)
			{
				// The action runs before its entry is removed, so a callback that posts another
				// callback adds to the list while this entry is still present.
				ap.Action(ap.Param);
				asyncCallBacks.Remove(ap);
			}
		}
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Base processing runs first for every message; only the registered message is
			// inspected afterwards.
			base.WndProc(ref m);

			if (m.Msg == messageID)
			{
				if (m.WParam == (IntPtr)callbackCommand)
				{
					ExecuteCallback(m.LParam.ToInt32());
					return;
				}

				if (OnPostCommand != null)
					OnPostCommand((int)m.WParam, m.LParam);
			}
		}
		public void PostCallback(AsyncHandler callback)
		{
			PostCallback(string.Empty, callback, null, 0);
		}
		public void PostCallback(AsyncHandler callback, object param)
		{
			PostCallback(string.Empty, callback, param, 0);
		}
		public void PostCallback(AsyncHandler callback, object param, int delay)
		{
			PostCallback(string.Empty, callback, param, delay);
		}
		/// <summary>
		/// Every overload ends here. The callback is stored before the message is posted, so the
		/// entry is already in the list when WndProc receives the id. With a delay of 0 or less the
		/// message is posted at once; otherwise a new thread sleeps for delay milliseconds and then
		/// posts it.
		/// </summary>
		public void PostCallback(string name, AsyncHandler callback, object param, int delay)
		{
			asyncCallBacks.Add(new AsyncProc(name, callback, param, procID));

			if (delay <= 0)
			{
				WinAPI.PostMessage(thisHandle, (int)messageID, (IntPtr)callbackCommand, (IntPtr)procID);
			}
			else
			{
				var tmpThread = new System.Threading.Thread(
					new System.Threading.ParameterizedThreadStart(
						(p) => {
							System.Threading.Thread.Sleep(delay);
							int id = (int)p;

							WinAPI.PostMessage(thisHandle, (int)messageID, (IntPtr)callbackCommand, (IntPtr)id);
						}));

				// procID is passed as the thread argument, which boxes its current value; a lambda
				// reading the field would instead see the id after the increment below.
				tmpThread.Start(procID);
			}

			// Ids run 1, 2, … int.MaxValue - 1 and then restart at 1, because the pre-increment
			// reaching int.MaxValue triggers the reset.
			if (++procID >= int.MaxValue) procID = 1;
		}
	}

	/// <summary>
	/// Static holders for a reply value and a custom message object created from the name
	/// "WM_USERCOMMAND".
	/// </summary>
	internal class ServiceMessages
	{
		public ServiceMessages() { }

		internal static IntPtr ResultOK = (IntPtr)0x4d;

		internal static API.CustomAPIMessage msgUserCommand = new API.CustomAPIMessage("WM_USERCOMMAND");
	}

	internal class NonClientArea
	{
		FloatingForm owner = null;
		/// <summary>
		/// Set by NonClientPart.State whenever a part's state actually changes; the mouse handlers
		/// clear it first and test it afterwards to decide whether to re-render.
		/// </summary>
		bool canvasChanged = false;

		/// <summary>
		/// Kept apart from ncParts because painting and the mouse handlers use these three
		/// directly; they stay null until the first WM_NCCALCSIZE runs CalculateParts.
		/// </summary>
		NonClientPart ncClose, ncIcon, ncCaption = null;
		/// <summary>
		/// Frame parts in hit-test priority order; OnHitTest takes the first part whose bounds
		/// contain the point.
		/// </summary>
		List<NonClientPart> ncParts = null;

		/// <summary>
		/// Frame thickness on each side, plus the header and button heights, in pixels; OnCalcSize
		/// subtracts these from the window rectangle to get the client rectangle.
		/// </summary>
		WinAPI.RECT ncBorders = new WinAPI.RECT{ Left = 8, Top = 8, Right = 8, Bottom = 8 };
		int ncHeader = 24, ncButton = 20;
		
		IntPtr ownerHandle = IntPtr.Zero;

		/// <summary>
		/// Full-window image of the frame rendered by Paint; OnPaint copies from it only the areas
		/// outside the client rectangle.
		/// </summary>
		System.Drawing.Bitmap bitmap = null;

		const int DCX_WINDOW = 0x00000001;
		const int DCX_INTERSECTRGN = 0x00000080;

		internal NonClientArea(FloatingForm form)
		{
			this.owner = form;
			this.ownerHandle = form.ThisHandle;
			ncParts = new List<NonClientPart>();
		}

		#region Internal

		#region ProcessMessage
		/// <summary>
		/// Overload for callers that do not need the handled flag; m is passed by value, so any
		/// Result set on it is discarded.
		/// </summary>
		internal void ProcessMessage(Message m)
		{
			bool handled = false;
			ProcessMessage(ref m, ref handled);
		}
		#endregion

		#region ProcessMessage
		internal void ProcessMessage(ref Message m, ref bool handled)
		{
			// WM_NCPAINT with a nonzero wParam is drawn and reported handled; the mouse handlers
			// send it with wParam 1 to force this branch.
			if (m.Msg == (int)WinAPI.Messages.WM_NCPAINT)
			{
				if (m.WParam != IntPtr.Zero)
				{
					OnPaint(IntPtr.Zero);
					m.Result = System.IntPtr.Zero;
					handled = true;
				}
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_NCACTIVATE)
			{
				// Repaints the frame on every activation change and replies 1, marking the message
				// handled.
				OnPaint(IntPtr.Zero);

				m.Result = (System.IntPtr)0x0001;
				handled = true;
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_NCCALCSIZE)
			{
				// A nonzero wParam means lParam points to an NCCALCSIZE_PARAMS structure whose
				// first rectangle may be resized; handled stays false here.
				if (m.WParam != IntPtr.Zero)
				{
					OnCalcSize(ref m);
				}
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_NCHITTEST)
			{
				OnHitTest(ref m, ref handled);
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_NCMOUSEMOVE)
			{
				OnNcMouseMove(ref m);
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_SETCURSOR)
			{
				OnSetCursor(ref m);
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_NCLBUTTONDOWN)
			{
				OnMouseDown(ref m, ref handled);
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_NCMOUSELEAVE)
			{
				OnMouseLeave(ref m);
			}
			else if (m.Msg == (int)WinAPI.Messages.WM_NCLBUTTONUP)
			{
				OnMouseUp(ref m);
			}
		}
		#endregion

		#region OnPaint
		/// <summary>
		/// Copies the cached frame bitmap onto hdc. Both rectangles are made relative to the
		/// window's top-left corner, where a window DC has its origin. The client rectangle is then
		/// excluded from clipping so nothing drawn lands on the client area. Until WM_NCCALCSIZE
		/// has produced a bitmap, nothing is drawn.
		/// </summary>
		internal void OnPaint(IntPtr hdc, IntPtr hrgn)
		{
			var p = FormsManager.GetInstance().Painter;

			WinAPI.WINDOWINFO wInfo;
			WinAPI.GetWindowInfo(ownerHandle, out wInfo);

			var rcWindow = wInfo.rcWindow;
			WinAPI.OffsetRect(ref rcWindow, -wInfo.rcWindow.Left, -wInfo.rcWindow.Top);

			var rcClient = wInfo.rcClient;
			WinAPI.OffsetRect(ref rcClient, -wInfo.rcWindow.Left, -wInfo.rcWindow.Top);

			WinAPI.ExcludeClipRect(hdc, rcClient.Left, rcClient.Top, rcClient.Right, rcClient.Bottom);

			var bgColor = p.GetSkinColor(Painter.SkinColor.clBackground);
			if (bitmap != null)
			{
				var g = Graphics.FromHdc(hdc);
				// Four strips are copied, each with the same source and destination rectangle:
				// above the client area, the full-height left column, the full-height right column
				// and below the client area. For a 300x200 window with client 8,32,292,192 they
				// are 8,0,292,32; 0,0,8,200; 292,0,300,200; and 8,192,292,200.
				var r = Rectangle.FromLTRB(rcClient.Left, 0, rcClient.Right, rcClient.Top);
				g.DrawImage(bitmap, r, r, GraphicsUnit.Pixel);

				r = Rectangle.FromLTRB(0, 0, rcClient.Left, rcWindow.Bottom);
				g.DrawImage(bitmap, r, r, GraphicsUnit.Pixel);

				r = Rectangle.FromLTRB(rcClient.Right, 0, rcWindow.Right, rcWindow.Bottom);
				g.DrawImage(bitmap, r, r, GraphicsUnit.Pixel);

				r = Rectangle.FromLTRB(rcClient.Left, rcClient.Bottom, rcClient.Right, rcWindow.Bottom);
				g.DrawImage(bitmap, r, r, GraphicsUnit.Pixel);

				g.Dispose();
			}

			// Clears the clip region set above, so the DC goes back to ReleaseDC unclipped.
			WinAPI.SelectClipRgn(hdc, IntPtr.Zero);
		}
		#endregion

		#region OnPaint
		internal void OnPaint(IntPtr hrgn)
		{
			// GetWindowDC covers the whole window including the frame; the DC is released right
			// after drawing.
			IntPtr hdc = WinAPI.GetWindowDC(ownerHandle);
			OnPaint(hdc, hrgn);
			WinAPI.ReleaseDC(ownerHandle, hdc);
		}
		#endregion

		#region Paint
		/// <summary>
		/// Converts the screen rectangles to window-relative ones and renders; rc is offset first
		/// because offsetting rw sets rw.Left and rw.Top to zero.
		/// </summary>
		void Paint(WinAPI.WINDOWINFO wInfo)
		{
			var rw = wInfo.rcWindow.ToRectangle();
			var rc = wInfo.rcClient.ToRectangle();

			rc.Offset(-rw.Left, -rw.Top);
			rw.Offset(-rw.Left, -rw.Top);

			Paint(rw, rc);
		}
		/// <summary>
		/// Renders the whole frame into a new bitmap the size of the window. It reads ncClose and
		/// ncCaption, so CalculateParts must have run first.
		/// </summary>
		void Paint(Rectangle rcWindow, Rectangle rcClient)
		{
			var p = FormsManager.GetInstance().Painter;

			#region clear for GDI object
			// Each resize or state change creates a new bitmap, so the previous one is disposed
			// here to release its GDI resources.
			if (bitmap != null)
				bitmap.Dispose();
			#endregion
			bitmap = new Bitmap(rcWindow.Width, rcWindow.Height);
			var g = Graphics.FromImage(bitmap);

			var bgColor = p.GetSkinColor(Painter.SkinColor.clBackground);
			Rectangle rcClose = ncClose.Bounds;
			g.Clear(Color.White);

			p.DrawWindowBorder(g, new Rectangle(Point.Empty, rcWindow.Size), rcClient);

			p.DrawButton(g, rcClose, Painter.SkinPartKind.CloseButton, ncClose.State);

			Rectangle rcCaption = ncCaption.Bounds;
			// Caption text and icon are drawn 2 pixels below their part bounds.
			rcCaption.Y += 2;
			p.DrawText(g, rcCaption, owner.Text, Painter.ButtonState.isUp, 
				owner.Font, owner.ForeColor, bgColor, 
				TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);

			if (owner != null && owner.ShowIcon)
			{
				Rectangle rcIcon = ncIcon.Bounds;

				Size maxSize = new Size(16, 16);
				// Icon size follows DPI in steps: 16 below 120, then 20, 24 and 28, and 32 at 192
				// and above.
				if (Utils.DPI >= 192) maxSize = new Size(32, 32);
				else if (Utils.DPI >= 168) maxSize = new Size(28, 28);
				else if (Utils.DPI >= 144) maxSize = new Size(24, 24);
				else if (Utils.DPI >= 120) maxSize = new Size(20, 20);
				else maxSize = new Size(16, 16);

				// Centres the icon in its part: at 96 DPI the 20-pixel part and the 16-pixel icon
				// give offsets of 2 horizontally and 4 vertically, counting the extra 2.
				rcIcon.X += (rcIcon.Width - maxSize.Width) / 2;
				rcIcon.Y += (rcIcon.Height - maxSize.Height) / 2 + 2;
				rcIcon.Size = maxSize;

				using (Bitmap icon = GetNormalizedImage(owner.Icon))
					FormsManager.GetInstance().Painter.DrawImage(g, icon, rcIcon);
			}

			g.Dispose();
		}

		/// <summary>
		/// Returns a new Bitmap that the caller owns and disposes. A Bitmap is cloned, so the
		/// caller's using block leaves the form's image intact; byte arrays are decoded, and icons
		/// are converted at the DPI size. Any other type returns null.
		/// </summary>
		private Bitmap GetNormalizedImage(object imageObj)
		{
			Bitmap img = null;

			if (imageObj is Bitmap)
				img = (imageObj as Bitmap).Clone() as Bitmap;
			else if ((imageObj is byte[]) || (imageObj is Icon))
			{
				int index = 0;
				// index chooses from this table by DPI: 0 (16) below 120, 1 (20) from 120, 2 (24)
				// from 144, 3 (28) from 168 and 4 (32) from 192.
				int[] lstSize = new int[] { 16, 20, 24, 28, 32, 40, 48, 56, 64 };
				if (Utils.DPI >= 192) 
					index += 4;
				else if (Utils.DPI >= 168) 
					index += 3;
				else if (Utils.DPI >= 144) 
					index += 2;
				else if (Utils.DPI >= 120) index++;

				if (imageObj is byte[])
				{
					using (var stream = new System.IO.MemoryStream((byte[])imageObj))
					{
						using (Image tmpImg = System.Drawing.Image.FromStream(stream))
						{
							// Only data in icon format is scaled to the table size; other image
							// data is cloned at its own size.
							if (tmpImg.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
                            {
                                img = new Bitmap(tmpImg, lstSize[index], lstSize[index]);
                            }
							else
								img = tmpImg.Clone() as Bitmap;
						}
					}
				}
				else
				{
					// The Icon constructor that takes a size selects the image in the icon nearest
					// that size before ToBitmap converts it.
					using (var tmpIcon = new Icon((imageObj as Icon), lstSize[index], lstSize[index]))
					{
						img = tmpIcon.ToBitmap();
					}
				}

			}

			return img;
		}

		#endregion
		#endregion

		#region OnHitTest
		/// <summary>
		/// Runs only for flat owners. lParam holds screen coordinates, and the shifts sign-extend
		/// each 16-bit half so that positions left of or above the primary monitor stay negative.
		/// Points inside the client rectangle fall through unhandled; all others are made
		/// window-relative and matched against ncParts.
		/// </summary>
		void OnHitTest(ref Message m, ref bool handled)
		{
			if (!owner.Flat) return;

			WinAPI.WINDOWINFO wInfo;
			WinAPI.GetWindowInfo(ownerHandle, out wInfo);

			var rw = wInfo.rcWindow.ToRectangle();
			var rc = wInfo.rcClient.ToRectangle();

			Point pt = new Point((int)m.LParam << 16 >> 16, (int)m.LParam >> 16);

			if (!rc.Contains(pt))
			{
				pt.Offset(-rw.Left, -rw.Top);

				var part = ncParts.FirstOrDefault(p => p.Bounds.Contains(pt));
				if (part != null)
				{
					var hitTest = part.HitTest;
					// Caption and close are always reported; when the owner is docked, other codes
					// such as resize edges are reported only if owner.CheckHitTest accepts them.
					if (hitTest == WinAPI.HitTestValues.HTCAPTION || hitTest == WinAPI.HitTestValues.HTCLOSE)
					{
						m.Result = (IntPtr)(int)hitTest;
					}
					else if (owner != null && owner.IsDocked)
					{
						if (owner.CheckHitTest(hitTest))
							m.Result = (IntPtr)(int)hitTest;
					}
					else
					{
						m.Result = (IntPtr)(int)part.HitTest;
					}
				}
				// Any point outside the client rectangle is marked handled, even when no part
				// matched and m.Result was not assigned here.
				handled = true;
			}
		}
		#endregion

		#region OnCalcSize
		/// <summary>
		/// Moves the proposed client rectangle in by the border widths, and at the top by the
		/// border plus the header: a window at 0,0,300,200 gets client 8,32,292,192.
		/// Window-relative copies of both rectangles rebuild the parts and render the bitmap. The
		/// modified structure is written back to lParam so Windows uses it.
		/// </summary>
		void OnCalcSize(ref Message m)
		{
			WinAPI.NCCalcSizePARAM param = (WinAPI.NCCalcSizePARAM)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(WinAPI.NCCalcSizePARAM));
			WinAPI.RECT rw = param.rect0;

			param.rect0.Left += ncBorders.Left;
			param.rect0.Top += ncBorders.Top + ncHeader;
			param.rect0.Right -= ncBorders.Right;
			param.rect0.Bottom -= ncBorders.Bottom;

			WinAPI.RECT rc = rw;
			rc.Left += ncBorders.Left;
			rc.Top += ncBorders.Top + ncHeader;
			rc.Right -= ncBorders.Right;
			rc.Bottom -= ncBorders.Bottom;

			// rc must be offset before rw, because the second call sets rw.Left and rw.Top to
			// zero, and both offsets use those values.
			WinAPI.OffsetRect(ref rc, -rw.Left, -rw.Top);
			WinAPI.OffsetRect(ref rw, -rw.Left, -rw.Top);

			System.Runtime.InteropServices.Marshal.StructureToPtr(param, m.LParam, false);

			CalculateParts(rw, rc);
			Paint(rw.ToRectangle(), rc.ToRectangle());

			m.Result = IntPtr.Zero;
		}
		#endregion

		#region CalculateParts
		/// <summary>
		/// Rebuilds every part in window-relative coordinates. Order matters because OnHitTest
		/// takes the first match: the close button, icon and caption come before the border strips.
		/// For example, the close button starting at rw.Top + 4 overlaps the HTTOP strip (0 to 8)
		/// and wins there. With a client right edge of 292, the close button spans 272,4 to 296,24.
		/// </summary>
		void CalculateParts(WinAPI.RECT rw, WinAPI.RECT rc)
		{
			#region create parts
			ncParts.Clear();

			ncParts.Add(ncClose = new NonClientPart(this, WinAPI.HitTestValues.HTCLOSE, 
				rc.Right - ncButton, rw.Top + 4, rc.Right + 4, rw.Top + 4 + ncButton));

			ncParts.Add(ncIcon = new NonClientPart(this, WinAPI.HitTestValues.HTNOWHERE, 
				rc.Left, rw.Top + 4, rc.Left + ncButton, rw.Top + 4 + ncButton));

			ncParts.Add(ncCaption = new NonClientPart(this, WinAPI.HitTestValues.HTCAPTION, 
				rc.Left + ncButton + 2, rw.Top + 4, rc.Right - ncButton - 2, rw.Top + 4 + ncButton));

			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTTOP, 
				rc.Left, rw.Top, rc.Right, rw.Top + ncBorders.Top));

			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTTOPLEFT, 
				rw.Left, rw.Top, rc.Left, rw.Top + ncBorders.Top));

			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTTOPRIGHT, 
				rc.Right, rw.Top, rw.Right, rw.Top + ncBorders.Top));

			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTBOTTOM, 
				rc.Left, rc.Bottom, rc.Right, rw.Bottom));

			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTBOTTOMLEFT, 
				rw.Left, rc.Bottom, rc.Left, rw.Bottom));

			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTBOTTOMRIGHT, 
				rc.Right, rw.Bottom - ncBorders.Bottom, rw.Right, rw.Bottom));

			// The side strips start below the top border and stop above the bottom border, so the
			// corners keep their own codes.
			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTLEFT, 
				rw.Left, rw.Top + ncBorders.Top, rc.Left, rw.Bottom - ncBorders.Bottom));

			ncParts.Add(new NonClientPart(this, WinAPI.HitTestValues.HTRIGHT, 
				rc.Right, rw.Top + ncBorders.Top, rw.Right, rw.Bottom - ncBorders.Bottom));

			#endregion
		}
		#endregion

		#region Message processors

		/// <summary>
		/// Converts the screen point in lParam to window-relative coordinates. If the point is on
		/// the close button, the button is marked pressed and the message handled; otherwise the
		/// button is reset to up.
		/// </summary>
		void OnMouseDown(ref Message m, ref bool handled)
		{
			Point ptScreen = new Point((int)m.LParam << 16 >> 16, (int)m.LParam >> 16);

			WinAPI.WINDOWINFO wInfo;
			WinAPI.GetWindowInfo(ownerHandle, out wInfo);

			ptScreen.Offset(-wInfo.rcWindow.Left, -wInfo.rcWindow.Top);
			canvasChanged = false;

			if (ncClose.UpdateState(ptScreen, Painter.ButtonState.isPressed))
				handled = true;
			else
				ncClose.State = Painter.ButtonState.isUp;

			// canvasChanged was cleared above and only the State setter sets it, so an unchanged
			// state skips the re-render; wParam 1 routes the sent WM_NCPAINT into the drawing
			// branch of ProcessMessage.
			if (canvasChanged)
			{
				Paint(wInfo);
				Extensions.Send(WinAPI.Messages.WM_NCPAINT, ownerHandle, ((IntPtr)1), IntPtr.Zero);
			}
		}

		/// <summary>
		/// Resets the close button to up when the pointer leaves the non-client area.
		/// </summary>
		void OnMouseLeave(ref Message m)
		{
			canvasChanged = false;

			ncClose.State = Painter.ButtonState.isUp;

			if (canvasChanged)
			{
				WinAPI.WINDOWINFO wInfo;
				WinAPI.GetWindowInfo(ownerHandle, out wInfo);
				Paint(wInfo);
				Extensions.Send(WinAPI.Messages.WM_NCPAINT, ownerHandle, ((IntPtr)1), IntPtr.Zero);
			}
		}

		void OnNcMouseMove(ref Message m)
		{
			Point ptScreen = new Point((int)m.LParam << 16 >> 16, (int)m.LParam >> 16);

			WinAPI.WINDOWINFO wInfo;
			WinAPI.GetWindowInfo(ownerHandle, out wInfo);

			ptScreen.Offset(-wInfo.rcWindow.Left, -wInfo.rcWindow.Top);
			canvasChanged = false;

			// A pressed button keeps its state during moves; otherwise the button shows focused
			// under the pointer and up elsewhere.
			if (ncClose.State != Painter.ButtonState.isPressed)
			if (!ncClose.UpdateState(ptScreen, Painter.ButtonState.isFocused))
				ncClose.State = Painter.ButtonState.isUp;

			if (canvasChanged)
			{
				Paint(wInfo);
				Extensions.Send(WinAPI.Messages.WM_NCPAINT, ownerHandle, ((IntPtr)1), IntPtr.Zero);
			}
		}

		void OnSetCursor(ref Message m)
		{
			// The low word of lParam is the hit-test code; over the close button the state is
			// kept, and anywhere else the button is reset to up.
			if ((m.LParam.ToInt32() & 0xffff) == (int)WinAPI.HitTestValues.HTCLOSE) return;
			canvasChanged = false;

			ncClose.State = Painter.ButtonState.isUp;

			if (canvasChanged)
			{
				WinAPI.WINDOWINFO wInfo;
				WinAPI.GetWindowInfo(ownerHandle, out wInfo);
				Paint(wInfo);
				Extensions.Send(WinAPI.Messages.WM_NCPAINT, ownerHandle, ((IntPtr)1), IntPtr.Zero);
			}
		}

		/// <summary>
		/// Uses the current cursor position rather than lParam. The window closes only when the
		/// release is on the close button and the button was in the pressed state beforehand; a
		/// release elsewhere resets it to up.
		/// </summary>
		void OnMouseUp(ref Message m)
		{
			Point ptScreen = Control.MousePosition;

			WinAPI.WINDOWINFO wInfo;
			WinAPI.GetWindowInfo(ownerHandle, out wInfo);

			ptScreen.Offset(-wInfo.rcWindow.Left, -wInfo.rcWindow.Top);
			canvasChanged = false;

			Painter.ButtonState prevState = ncClose.State;
			if (!ncClose.UpdateState(ptScreen, Painter.ButtonState.isFocused))
				ncClose.State = Painter.ButtonState.isUp;
			else if (prevState == Painter.ButtonState.isPressed && owner != null)
			{
				owner.Close();
			}

			if (canvasChanged)
			{
				Paint(wInfo);
				Extensions.Send(WinAPI.Messages.WM_NCPAINT, ownerHandle, ((IntPtr)1), IntPtr.Zero);
			}
		}

		#endregion

		/// <summary>
		/// One rectangular region of the frame, with its hit-test code and drawing state; its
		/// bounds are relative to the window's top-left corner.
		/// </summary>
		internal class NonClientPart
		{
			NonClientArea owner = null;
			Painter.ButtonState state = Painter.ButtonState.isUp;

			internal System.Drawing.Rectangle Bounds { get; set; }
			public WinAPI.HitTestValues HitTest { get; private set; }
			public System.Windows.Forms.Cursor Cursor { get; private set; }
			/// <summary>
			/// Assigning a different value also sets the owning area's canvasChanged flag;
			/// assigning the same value does nothing.
			/// </summary>
			internal Painter.ButtonState State
			{
				get { return state; }
				set
				{
					if (state != value)
					{
						state = value;
						owner.canvasChanged = true;
					}
				}
			}

			internal NonClientPart(NonClientArea area)
			{
				this.owner = area;
				this.HitTest = WinAPI.HitTestValues.HTNOWHERE;
				Cursor = Cursors.Default;
				// The field already starts as isUp, so this assignment does not set canvasChanged.
				State = Painter.ButtonState.isUp;
			}

			public NonClientPart(NonClientArea area, WinAPI.HitTestValues hitTest, int left, int top, int right, int bottom)
			{
				this.owner = area;
				Bounds = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
				this.HitTest = hitTest;
				Cursor = Cursors.Default;
				State = Painter.ButtonState.isUp;
			}

			/// <summary>
			/// Applies newState and returns true only when pt lies inside Bounds;
			/// Rectangle.Contains excludes the right and bottom edges.
			/// </summary>
			internal bool UpdateState(Point pt, Painter.ButtonState newState)
			{
				bool result = false;
				if (Bounds.Contains(pt))
				{
					State = newState;
					result = true;
				}
				return result;
			}
		}
	}
}
