namespace CinemaDirector
{
	//Can Optimize, for when you want it. Not automatic.
	interface IOptimizable
	{
		/// <summary>
		/// Controls whether Optimize may be called. Nothing here calls Optimize automatically.
		/// </summary>
		bool CanOptimize
		{
			get;
			set;
		}
		
		void Optimize();
	}
}
