using System;
using System.IO;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Appends the exceptions an add-in catches to "&lt;product&gt;.log" in the user's temporary
	/// folder.
	/// </summary>
	public class Logger
	{
		private readonly string product;
		private readonly string version;
		private readonly bool isCollection;
		private readonly bool enabled;
		private readonly object sync = new object();

		public Logger(string product, string version, bool isCollection, bool enabled)
		{
			this.product = product;
			this.version = version;
			this.isCollection = isCollection;
			this.enabled = enabled;
		}

		private string FileName
		{
			get { return Path.Combine(Path.GetTempPath(), product + ".log"); }
		}

		public void AddException(string where, Exception exception)
		{
			if (!enabled)
				return;

			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3} {4}: {5}{6}", DateTime.Now, product, version,
				isCollection ? " (collection)" : string.Empty, where, exception, Environment.NewLine);
			lock (sync)
			{
				// A log that cannot be written must not break the add-in.
				try
				{
					File.AppendAllText(FileName, line);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}
	}
}
