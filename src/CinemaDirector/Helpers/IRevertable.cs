namespace CinemaDirector.Helpers
{
	// Can Revert / Finalize. The mode can be changed, using properties to call the appropriate
	// revert/finalize functions.
	internal interface IRevertable
	{
		/// <summary>
		/// The editor and runtime revert modes are set separately, so one object can revert in the
		/// editor and finalize at runtime.
		/// </summary>
		RevertMode EditorRevertMode
		{
			get;
			set;
		}
		
		RevertMode RuntimeRevertMode
		{
			get;
			set;
		}
		
		/// <summary>
		/// Returns the state to restore when the object is reverted.
		/// </summary>
		RevertInfo[] CacheState();
	}
}
