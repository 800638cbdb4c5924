using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ElsaVia.API;
#pragma warning disable 169

namespace ElsaVia
{
	/// <summary>
	/// Инкапсулирует все механизмы, используемые для получения диапазона выделения ячеек микрософт ексель
	/// </summary>
	public class SelectionManager
	{
		private const string xlMainClass = "XLMAIN";            // класс главного окна
		private const string xlSelectRangeClass = "bosa_sdm_XL9";    // класс диалога инпут бокса
		private const string xlSelectRangeEditClass = "EDTBX";
		private const string xlDeskClass = "XLDESK";
		private const string xlSheetClass = "EXCEL7";

		private IntPtr xlRangeDialog = IntPtr.Zero; // Хэндл инпут бокса
		private bool enabled = true;                            // Включен
		private bool isHostActive = true;               // Тру если ексель окно было активно
		private bool rangeDialogActive = false;         // Диалог выбора диапазона активен
		private IntPtr xlMain = IntPtr.Zero;               // хэндл главного окна экселя
		private IntPtr xlMainStart = IntPtr.Zero;          // владелец окна мастера
		private IntPtr xlDesk = IntPtr.Zero;               // хэндл окна на котором размещены окна листов экселя
		private string xlAddress = string.Empty;        // адрес выделенного в экселе диапазона
		private API.CustomHookEx callWndProcHook;       // перехватчик callwindowprocs
		private API.CustomHookEx getMessageHook;        // перехватчик windowmessages
		private AsyncDispatcher asyncDispatcher;        // потокобезопасный диспетчер вызовов в главный поток
		private API.CustomSubclass subclass;            // Сабклассер
		private Point downPos = Point.Empty;            // позиция мышки при нажатии левой кнопкой - чтоб отловить переход в RefEdit
		private bool getTextFlag = false;               // костыль - не посылает очередную команду getText, если уже ждет ответа от предыдущей

		// - специально для возврата аддресов ячеек.. 
		private IntPtr wizardHandle = IntPtr.Zero;      // the wizard form's handle
		private Form wizard;
		private bool isEditorActive = false;
		private System.Windows.Forms.Cursor xlCursor;
		private SelectionEditor editor = null;
		private SelectionMode mode;

		/// <summary>
		/// Handle of the wizard form
		/// </summary>
		private IntPtr WizardHandle
		{
			get
			{
				if (wizardHandle == IntPtr.Zero && wizard != null)
				{
					wizardHandle = wizard.Handle;
				}
				return wizardHandle;
			}
		}

		#region Public
		/// <summary>
		/// Включает/Выключает работу менеджера
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public SelectionMode SelectionMode
		{
			get { return mode; }
			set { mode = value; }
		}

		/// <summary>
		/// Инпут бокс показан.
		/// </summary>
		public bool Active
		{
			get { return rangeDialogActive; }
		}
		#endregion Public

		#region Inner Delegates
		/// <summary>
		/// Что делать когда диапазон выделен.
		/// </summary>
		public event System.Action<string> RangeSelected;

		/// <summary>
		/// Как показать стандартный диалог выбора диаппазонов
		/// </summary>
		public event System.Action ShowRangeDialog;

		/// <summary>
		/// Как сделать диалог с редактором
		/// </summary>
		public event System.Action<string, bool> ShowSelection;
		#endregion Inner Delegates

		#region Internal
		internal SelectionManager(Form target)
		{
			wizard = target;
			enabled = true;
			isHostActive = true;
			xlCursor = Utils.GetCursor("ElsaVia.Resources.cur257.cur");
		}

		internal void Dispose()
		{
			StopTracking();
		}

		internal void StartTracking()
		{
			callWndProcHook = new ElsaVia.API.CustomHookEx(API.Integers.WH_CALLWNDPROC);
			callWndProcHook.OnCallback += new CustomHookExHandler(OnCallWndProcHook);
			getMessageHook = new ElsaVia.API.CustomHookEx(API.Integers.WH_GETMESSAGE);
			getMessageHook.OnCallback += new CustomHookExHandler(OnGetMessageHookCallback);

			asyncDispatcher = new AsyncDispatcher();
			subclass = new API.CustomSubclass();
			subclass.OnCallWndProc += new API.WinAPI.CustomWndProc(this.OnSubclassCallWndProc);
		}

		internal void StopTracking()
		{
			if (asyncDispatcher != null)
			{
				asyncDispatcher.Dispose();
				asyncDispatcher = null;
			}
			if (callWndProcHook != null)
			{
				callWndProcHook.Dispose();
				callWndProcHook = null;
			}
			if (getMessageHook != null)
			{
				getMessageHook.Dispose();
				getMessageHook = null;
			}
			if (subclass != null)
			{
				subclass.Dispose();
				subclass = null;
			}
			if (editor != null)
			{
				editor.Dispose();
				editor = null;
			}
		}
		#endregion Internal

		#region Private
		private IntPtr OnSubclassCallWndProc(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			try
			{
				switch ((WinAPI.Messages)uMsg)
				{
					case WinAPI.Messages.WM_CLOSE:
						// Похитим сообщение о закрытии - чтоб окно мастера не закрылось
						if (hwnd == WizardHandle)
						{
							handled = true;
						}
						break;
					case WinAPI.Messages.WM_SETCURSOR:
						// это нажимает способна сделать только мышка, посему меняем на наш урсор
						if (xlCursor != null)
						{
							WinAPI.SetCursor(xlCursor.Handle);
						}
						// Handled on every window in the subclass, so the host's own cursor change
						// never runs and our cursor stays.
						handled = true;
						break;
					case WinAPI.Messages.WM_WINDOWPOSCHANGING:
						// убираем окну его же высоту - оно так уменьшается при переключении в ввод диапазона, на фиг - мы так не любим
						if (hwnd == xlRangeDialog)
						{
							WinAPI.WINDOWPOS wp = (WinAPI.WINDOWPOS)Marshal.PtrToStructure(lParam, typeof(WinAPI.WINDOWPOS));
							// SWP_NOSIZE stops the range dialog from shrinking itself when it
							// switches into range input; it keeps its size.
							wp.flags |= (int)WinAPI.WindowPosition.SWP_NOSIZE;
							Marshal.StructureToPtr(wp, lParam, false);
						}
						break;
				}
			}
			catch (Exception)
			{
			}
			// The subclass is dropped after every message it sees, so each hook path that wants it
			// must set Handle again.
			subclass.Handle = IntPtr.Zero;
			return IntPtr.Zero;
		}

		private int OnCallWndProcHook(int code, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (code == API.Integers.HC_ACTION && enabled)
			{
				try
				{
					string className = string.Empty;
					API.WinAPI.CWPSTRUCT wp = (API.WinAPI.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(API.WinAPI.CWPSTRUCT));
					switch ((API.WinAPI.Messages)wp.message)
					{
						case API.WinAPI.Messages.WM_SETCURSOR:
							// WM_SETCURSOR packs the triggering mouse message in the high word of
							// lParam and the hit-test code in the low word.
							int msg = wp.lParam.ToInt32() >> 16;                        // сообщение которое вызвало WM_SETCURSOR
							int hitTest = wp.lParam.ToInt32() & 0xFFFF;                 // участок в котором находится курсор в WM_SETCURSOR
							bool lButton = msg == API.Integers.WM_LBUTTONDOWN;          // левая клавиша нажата
							bool mouseMove = msg == (int)API.WinAPI.Messages.WM_MOUSEMOVE;   // мышка перемещается
							if (lButton || mouseMove)
							{
								// 0xFFFE is HTERROR as a 16-bit value: the click landed on a
								// window disabled by our modal dialog, and only while the host app
								// is active do we react.
								if (hitTest == 0xFFFE && isHostActive)      // HTERROR - курсор над заблокированным окном & активе хост окно
								{
									className = API.WinAPI.GetWindowClassName(wp.hWnd); //get class name
									if (className == xlMainClass)                       // mouse in excel client
									{
										// Перехватим и навешем обработчик - при включеном даилоге относительной адресации не позволим переключить в другое окно
										if (!rangeDialogActive)
										{
											xlMain = wp.hWnd;
											if (!rangeDialogActive)
											{
												if (lButton)
												{
													asyncDispatcher.PostCallback(
														delegate
														{
															ShowInputBox();
														});
												}
											}
											// The main window is subclassed so its WM_SETCURSOR
											// and WM_CLOSE pass through OnSubclassCallWndProc.
											subclass.Handle = wp.hWnd;
										}
										if (lButton) downPos = Control.MousePosition;
									}
								}
							}
							break;
						case API.WinAPI.Messages.WM_WINDOWPOSCHANGING:
							// эта область получает события WM_POIWINPOSCHANGING
							API.WinAPI.WINDOWPOS pos;
							pos = (API.WinAPI.WINDOWPOS)Marshal.PtrToStructure(wp.lParam, typeof(API.WinAPI.WINDOWPOS));
							className = API.WinAPI.GetWindowClassName(wp.hWnd);//get classname of window receiving the events WM_WINDOWPOSCHANGING
							if (className == xlMainClass)
							{
								// It is main excel window
								if (API.WinAPI.IsWindowVisible(wp.hWnd))
								{
									xlMain = wp.hWnd;
								}
							}
							if (className == xlSelectRangeClass)
							{
								// It is the range select window - in this window we get the messages WM_WINDOWPOSCHANGING
								// the wizard window may be disabled here, so we enable it manually
								if (!API.WinAPI.IsWindowEnabled(WizardHandle))
								{
									API.WinAPI.EnableWindow(WizardHandle, true);
								}

								xlRangeDialog = wp.hWnd;
								subclass.Handle = wp.hWnd; //we will subclass it
							}
							break;
						case API.WinAPI.Messages.WM_ACTIVATEAPP:
							// Excel inactivated or activated
							isHostActive = wp.wParam != IntPtr.Zero;
							break;
						case API.WinAPI.Messages.WM_ACTIVATE:
							// Редактор также наш, поэтому не надо на нем закрывать панельку
							if (wp.wParam.ToInt32() > 0 && wp.hWnd == WizardHandle)
							{
								// In Address mode the box closes even while the editor is shown;
								// otherwise the editor keeps it open.
								if (!isEditorActive || mode == SelectionMode.Address)
								{
									CloseInputBox(false);
								}
							}
							break;
						case API.WinAPI.Messages.WM_NCACTIVATE:
							// Редактор также наш, поэтому не надо на нем закрывать панельку
							if (wp.wParam.ToInt32() > 0 && wp.hWnd == WizardHandle)
							{
								if (!isEditorActive || mode == SelectionMode.Address)
								{
									CloseInputBox(false);
								}
							}
							break;
						case API.WinAPI.Messages.WM_SETTEXT:
							// getTextFlag stops a second read while one is running, since reading
							// the caption can itself send WM_SETTEXT.
							if (API.WinAPI.GetWindowClassName(wp.hWnd) == xlSelectRangeEditClass && !getTextFlag)
							{
								asyncDispatcher.PostCallback(
									delegate(object param)
									{
										IntPtr handle = (IntPtr)param;
										if (API.WinAPI.IsWindow(handle))
										{
											getTextFlag = true;
											// The caption is read later on the dispatcher, after
											// the host has finished updating the edit box.
											xlAddress = TrimAddress(API.WinAPI.GetWindowCaption(handle)); //get text of call andress window (non changible)
											DoRangeSelected(xlAddress);
											getTextFlag = false;
										}
									}
								, wp.hWnd);
							}
							break;

						case API.WinAPI.Messages.WM_EXITSIZEMOVE:
							if (wp.hWnd == WizardHandle)
							{
								// After the user moves the wizard, the main windows are disabled
								// again with a short delay so the host's own re-enabling has run
								// first.
								asyncDispatcher.PostCallback(
									delegate
									{
										EnableWindows(xlMainClass, false);
									}
								, null, 10);
							}
							break;
					}
				}
				catch (Exception)
				{
				}
			}
			return API.Integers.FALSE;
		}

		private int OnGetMessageHookCallback(int code, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Only messages actually removed from the queue are handled, so a peeked message is
			// not handled twice.
			if (code == API.Integers.HC_ACTION && enabled && wParam == (IntPtr)API.Integers.PM_REMOVE)
			{
				API.WinAPI.MSG msg = (API.WinAPI.MSG)Marshal.PtrToStructure(lParam, typeof(API.WinAPI.MSG));
				switch ((API.WinAPI.Messages)msg.message)
				{
					case API.WinAPI.Messages.WM_KEYDOWN:
						Keys keys = (Keys)(msg.wParam).ToInt32();
						if (keys == Keys.Escape)
						{
							CloseInputBox(true);
						}
						break;
					case API.WinAPI.Messages.WM_LBUTTONDOWN:
						if (API.WinAPI.GetWindowClassName(msg.hwnd) == xlSheetClass)
						{
							downPos = Control.MousePosition;
						}
						break;
					case API.WinAPI.Messages.WM_LBUTTONUP:
						if (editor != null)
						{
							ShowEditor(false);
						}
						else
						if (mode == SelectionMode.Address && ShortAddress(xlAddress) != string.Empty && rangeDialogActive)
						{
							asyncDispatcher.PostCallback(
								delegate
								{
									CloseInputBox(false);
								}
							, null, 300);
						}
						downPos = Point.Empty;
						break;
					case API.WinAPI.Messages.WM_MOUSEMOVE:
						// При открытом бокселе с адресами, пользователь перетаскивает полученный адрес на рабочую область
						// необходимо отреагировать!
						if (rangeDialogActive && (int)msg.wParam == API.Integers.MK_LBUTTON)
						{
							string classname = API.WinAPI.GetWindowClassName(msg.hwnd);
							if (!string.IsNullOrEmpty(xlAddress) && classname == xlSheetClass && downPos != Point.Empty)
							{
								Point p = Control.MousePosition;
								// Small moves up to 10 pixels count as a click, not a drag.
								if (Math.Abs(p.X - downPos.X) > 10 || Math.Abs(p.Y - downPos.Y) > 10)
								{
									API.WinAPI.RECT rc;
									API.WinAPI.GetWindowRect(msg.hwnd, out rc);
									// The bottom 28 pixels of the sheet window are left out, so
									// drags that start there never open the editor.
									int cutoff = 28;
									Rectangle sheetArea = Rectangle.FromLTRB(rc.Left, rc.Top, rc.Right, rc.Bottom - cutoff);
									if (sheetArea.Contains(downPos))
									{
										ShowEditor(true);
									}
								}
							}
						}
						break;
				}
			}
			return API.Integers.FALSE;
		}

		private void ShowInputBox()
		{
			asyncDispatcher.PostCallback(delegate
			{
				IntPtr worksheet = API.WinAPI.FindChildWindow(xlMain, string.Empty, xlSheetClass, true);
				if (worksheet != IntPtr.Zero)
				{
					API.WinAPI.RECT rc;
					Point p = Control.MousePosition;
					// Posted as the WM_MOUSEACTIVATE lParam; the value is taken as it stands.
					int lParam = 0x02020001;
					Extensions.Post(API.WinAPI.Messages.WM_MOUSEACTIVATE, worksheet, xlMain, (IntPtr)lParam);
					API.WinAPI.GetWindowRect(API.WinAPI.GetParent(worksheet), out rc);
					// Client coordinates relative to the sheet's parent, low word X and high word
					// Y, as WM_LBUTTONDOWN expects; e.g. cursor (300,200) with parent at (100,50)
					// gives 200 | (150 << 16).
					lParam = (p.X - rc.Left) | ((p.Y - rc.Top) << 16);
					Extensions.Post(API.WinAPI.Messages.WM_LBUTTONDOWN, worksheet, (IntPtr)API.Integers.MK_LBUTTON, (IntPtr)lParam);
				}

			});

			rangeDialogActive = true;
			xlAddress = string.Empty;
			// The wizard's owner is kept when the dialog opens.
			xlMainStart = API.WinAPI.GetWindowLongCheckUnicode(WizardHandle, (int)GWLSections.GWL_HWNDPARENT);
			if (ShowRangeDialog != null)
			{
				ShowRangeDialog();
			}

		}

		private void CloseInputBox(bool cancel)
		{
			// Guarded so a second close (Escape plus activation) posts WM_CLOSE and the callbacks
			// only once.
			if (rangeDialogActive)
			{
				rangeDialogActive = false;
				Extensions.Post(API.WinAPI.Messages.WM_CLOSE, xlRangeDialog, IntPtr.Zero, IntPtr.Zero);
				asyncDispatcher.PostCallback(delegate(object p) { API.WinAPI.SetCursor(Cursors.Default.Handle); });
				// 150 ms delay lets the range dialog close before the main windows are disabled
				// and the address is handed over; the address is cleared after.
				asyncDispatcher.PostCallback(delegate
				{
					EnableWindows(xlMainClass, false);
					rangeDialogActive = false;
					if (!string.IsNullOrEmpty(xlAddress))
					{
						if (ShowSelection != null)
						{
							ShowSelection(xlAddress, cancel);
						}
					}
					xlAddress = string.Empty;
				}
				, null, 150);
				// Cleared right away; the posted WM_CLOSE already holds the old handle.
				xlRangeDialog = IntPtr.Zero;
			}
		}

		private void ShowEditor(bool visible)
		{
			if (visible)
			{
				asyncDispatcher.PostCallback(
					delegate
					{
						// Only one editor exists; the wizard is hidden while it is shown.
						if (editor == null)
						{
							editor = new SelectionEditor(wizard);
							isEditorActive = true;
							wizard.Visible = false;
							editor.Show();
						}
					});
			}
			else
			{
				asyncDispatcher.PostCallback(
					delegate
					{
						if (editor != null)
						{
							editor.Hide();
							editor.Dispose();
						}
						editor = null;
						wizard.Visible = true;
						// The range dialog may already be gone when the editor closes.
						if (API.WinAPI.IsWindow(xlRangeDialog))
						{
							API.WinAPI.SetActiveWindow(xlRangeDialog);
						}
						isEditorActive = false;
					});
			}
		}

		private void DoRangeSelected(string address)
		{
			if (RangeSelected != null)
			{
				RangeSelected(address);
			}
			if (editor != null)
			{
				editor.RangeAddress = address;
			}
		}

		public static void EnableXlMainWindows(bool enable)
		{
			EnableWindows(xlMainClass, enable);
		}

		public static void EnableWindows(string className, bool enable)
		{
			uint pID = API.WinAPI.GetCurrentProcessId();
			uint pwID = 0;
			// Only visible top-level windows of this process with the given class are changed.
			API.WinAPI.EnumWindows(
				delegate(IntPtr hwnd, IntPtr lParam)
				{
					API.WinAPI.GetWindowThreadProcessId(hwnd, out pwID);
					if (pID == pwID && API.WinAPI.GetWindowClassName(hwnd) == className && API.WinAPI.IsWindowVisible(hwnd))
					{
						API.WinAPI.EnableWindow(hwnd, enable);
					}
					return true;
				}, IntPtr.Zero);
		}

		/// <summary>
		/// Вырезает из адреса = - для более дружественного вида, да и собственно стандартные диалоги экселя при выборе даипазонов выдают именно без равно - для единоообразия
		/// Вырезатся рекурсивно - если вместе в строке явно присутствуют несколько
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		private string TrimAddress(string address)
		{
			// All leading '=' characters are removed, however many there are; an '=' further in
			// stays.
			return address.TrimStart(new char[] { '=' });
		}

		/// <summary>
		/// Убирает из диапазона имя книги/листа.
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		private string ShortAddress(string address)
		{
			string result = address;
			if (!string.IsNullOrEmpty(address))
			{
				// Everything up to and including the first '!' (book/sheet) is dropped; with no
				// '!' the address is kept as is.
				int cutoff = address.IndexOf('!');
				if (cutoff >= 0)
				{
					result = address.Substring(cutoff + 1);
				}
			}
			return result;
		}

		#endregion Private
	}

	/// <summary>
	/// Редактор - текстбокс в котором можно поправить выделенный в экселе диапазон.
	/// </summary>
	internal class SelectionEditor : Form
	{
		private Form owner;
		private TextBox textBox;

		internal SelectionEditor(Form wizard) : base()
		{
			owner = wizard;
			if (owner != null)
			{
				this.SuspendLayout();
				FormBorderStyle = owner.FormBorderStyle;
				this.Text = owner.Text;
				ShowIcon = owner.ShowIcon;
				// Ikonike bila rasteganna
				if (owner.Icon != null)
				{
					// A clone, so disposing the editor never disposes the wizard's icon.
					Icon = owner.Icon.Clone() as Icon;
				}

				MaximizeBox = false;
				MinimizeBox = false;
				MinimumSize = new Size(0, 0);
				// Скопируем параметры для имитации WorkBook
				this.Width = owner.Width;
				// Скопируем параметры для имитации WorkBook
				StartPosition = FormStartPosition.Manual;
				TopMost = true;

				textBox = new TextBox();
				textBox.Dock = DockStyle.Fill;

				// Client height is set to one text box line so the editor looks like a single-line
				// address bar.
				ClientSize = new Size(ClientSize.Width, textBox.Height);
				this.Controls.Add(textBox);
				Location = owner.Location;
				this.ResumeLayout();
			}
		}

		internal string RangeAddress
		{
			get
			{
				if (textBox == null)
				{
					return string.Empty;
				}
				else
				{
					return textBox.Text;
				}
			}
			set
			{
				if (textBox != null)
				{
					textBox.Text = value;
					// The caret is placed at the end so further typing appends to the address.
					textBox.Select(textBox.Text.Length, 0);
				}
			}
		}
	}
}
