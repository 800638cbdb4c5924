/*
 * Extension helpers that send or post message enum values to a window handle through WinAPI,
 * convert between the Win32 RECT, WINDOWPOS and MSG structures and their System.Drawing and
 * Windows Forms counterparts, and read or write non-public instance members by name through
 * reflection. The methods hold no state and do not depend on each other.
 */
namespace ElsaVia
{
using ElsaVia.API;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

    // Helper extentions
    internal static class Extensions
    {
        // SendMessage function
        public static int Send(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            // SendMessage returns only after the receiving window has processed the message, so
            // the value returned is that window procedure's reply, cast to int.
            return (int)WinAPI.SendMessage(hwnd, (int)msg, wParam, lParam);
        }
        /// <summary>
        /// Same as the overload above, for RichEdit message values.
        /// </summary>
        public static int Send(this RichEdit.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            return (int)WinAPI.SendMessage(hwnd, (int)msg, wParam, lParam);
        }
        // PostMessage function
        public static void Post(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            // PostMessage queues the message and returns at once; its return value is not passed
            // on to the caller.
            WinAPI.PostMessage(hwnd, (int)msg, wParam, lParam);
        }
        public static void Post(this RichEdit.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            WinAPI.PostMessage(hwnd, (int)msg, wParam, lParam);
        }

        /// <summary>
        /// Rectangle.Right and Bottom are exclusive edges, so for X=10 and Width=5 the right-hand
        /// corners sit at x=15, one past the last covered pixel.
        /// </summary>
        internal static Point TopLeft(this Rectangle rect)
        {
            return rect.Location;
        }
        internal static Point BottomLeft(this Rectangle rect)
        {
            return new Point(rect.Left, rect.Bottom);
        }
        internal static Point TopRight(this Rectangle rect)
        {
            return new Point(rect.Right, rect.Top);
        }
        internal static Point BottomRight(this Rectangle rect)
        {
            return new Point(rect.Right, rect.Bottom);
        }

        internal static Rectangle ToRectangle(this WinAPI.RECT rect)
        {
            // RECT stores four edges and Rectangle stores an origin and a size, so for Left=10 and
            // Right=110 the width becomes 100.
            return new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
        }
        internal static Size Size(this WinAPI.RECT rect)
        {
            return new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);
        }
        internal static int Width(this WinAPI.RECT rect)
        {
            return rect.Right - rect.Left;
        }
        internal static int Height(this WinAPI.RECT rect)
        {
            return rect.Bottom - rect.Top;
        }
        internal static WinAPI.RECT ToRECT(this Rectangle rect)
        {
            // This is the inverse of ToRectangle: Right and Bottom come from X+Width and Y+Height.
            return new WinAPI.RECT()
            {
                Left = rect.Left,
                Top = rect.Top,
                Right = rect.Right,
                Bottom = rect.Bottom
            };
        }
        internal static WinAPI.WINDOWPOS ToWINDOWPOS(this Rectangle rect)
        {
            // Only the position and size are filled in, and the other fields, including flags,
            // keep their default values.
            return new WinAPI.WINDOWPOS()
            {
                x = rect.X,
                y = rect.Y,
                cx = rect.Width,
                cy = rect.Height
            };
        }
        internal static Message ToMessage(this WinAPI.MSG msg)
        {
            // The message id is narrowed to int because Message.Create takes an int message
            // number.
            return Message.Create(msg.hwnd, (int)msg.message, msg.wParam, msg.lParam);
        }

        // Extentions
        public static void SetField(this Object obj, string fieldName, object value)
        {
            // Only non-public instance fields of the runtime type are searched, so private fields
            // declared in a base class are not found. For an unknown name GetField returns null,
            // and the chained SetValue then throws NullReferenceException.
            obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value);
        }
        public static object GetField(this Object obj, string fieldName)
        {
            return obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }
        public static object GetProperty(this Object obj, string propertyName)
        {
            // These flags match only non-public properties. The getter is called with no index
            // arguments.
            return obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj, null);
        }
        public static void SetProperty(this Object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value, null);
        }
        public static object InvokeMethod(this Object obj, string methodName, params object[] args)
        {
            // InvokeMember picks among non-public instance methods by the runtime types in args
            // and throws MissingMethodException when none matches.
            return obj.GetType().InvokeMember(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, obj, args);
        }
    }
}
