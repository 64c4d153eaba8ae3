/*
 * An exception with the fixed message "Invalid Parameter" and no arguments.
 */
namespace SevenZip
{
	using System;

	class InvalidParamException : ApplicationException
	{
		public InvalidParamException() : base("Invalid Parameter") { }
	}
}
