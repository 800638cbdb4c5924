using System;
using System.Windows.Forms;

namespace ElsaVia.API
{
	/// <summary>
	/// Rappresenta un messaggio personalizzato
	/// </summary>
	internal class CustomAPIMessage
	{
		/// <summary>
		/// If registration fails, RegisterWindowMessage returns 0 and that becomes the id.
		/// </summary>
		private Int32 messageID = 0;
		private String messageName = String.Empty;

		// Memorizza il nome del messaggio e ne recupera l'ID mediante il metodo RegisterWindowMessage
		internal CustomAPIMessage(String MessageName)
		{
			this.messageName = MessageName;
			// The same name yields the same id in every process of the session, so both sides must
			// use an identical string.
			this.messageID = (Int32)WinAPI.RegisterWindowMessage(messageName);
		}

		// Ridefinizione del metodo della classe Object
		public override String ToString()
		{
			return messageName;
		}

		/// <summary>
		/// Lets an instance be compared directly with a message number in a window procedure.
		/// </summary>
		public static implicit operator Int32(CustomAPIMessage message)
		{
			return message.messageID;
		}

		// Invia un messaggio utilizzando la SendMessageCheckUnicode al fine di recuperare il risultato.
		internal IntPtr SendMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam)
		{
			return WinAPI.SendMessageCheckUnicode(Handle, messageID, wParam, lParam);
		}

		// Accoda un messaggio utilizzando la PostMessageCheckUnicode senza attenderne il risultato.
		internal void PostMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam)
		{
			WinAPI.PostMessageCheckUnicode(Handle, messageID, wParam, lParam);
		}
	}
}
