/*
 * An exception with the fixed message "Data Error" and no arguments.
 */
namespace SevenZip
{
	using System;

	class DataErrorException : ApplicationException
	{
		public DataErrorException() : base("Data Error") { }
	}
}
