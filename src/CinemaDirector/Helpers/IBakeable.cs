namespace CinemaDirector.Helpers
{    
	// Things that can be baked are HideAndShow, Targets, Simulation etc
	internal interface IBakeable
	{
		/// <summary>
		/// Internal; an implementer bakes its state when Bake is called.
		/// </summary>
		void Bake();
	}
}
