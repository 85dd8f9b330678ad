using System;

namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// Summary description for NoLogException.
	/// </summary>
	public class NoLogException : Exception
	{
		public NoLogException() : base()
		{}

	}
}
