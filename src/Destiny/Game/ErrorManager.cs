/*
 * Accumulates error messages per error type in local storage and later writes a type's accumulated
 * text to the logger; nothing is logged for a type that was never saved.
 */
using UnityEngine;

namespace Destiny.Game
{
	public static class ErrorManager
	{
		///ErrorType 错误类型
		///Message  错误提示
		public static void SaveErrorMessage(string ErrorType, string Message)
		{
			string LogMessage = Message;
			if (LocalStorage.HasKey (LocalStorageType.ErrorMessage,ErrorType ) ) {

				// The newest message goes first: saving "b" over a stored "a" stores "b$$a".
				LogMessage = LogMessage + "$$"+LocalStorage.Load<string> (LocalStorageType.ErrorMessage,ErrorType ).ToString();
			}
			LocalStorage.Save<string> (LocalStorageType.ErrorMessage,LogMessage ,ErrorType );
		}
		public static void ShowErrorMessage(string ErrorType)
		{
			if (LocalStorage.HasKey (LocalStorageType.ErrorMessage,ErrorType ) ) {

				string LogMessage = LocalStorage.Load<string> (LocalStorageType.ErrorMessage,ErrorType ).ToString();
				Logger.Log (ErrorType, "$$$$$$", LogMessage );
			}
		}
	}
}
