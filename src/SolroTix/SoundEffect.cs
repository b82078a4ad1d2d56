namespace SolroTix
{
	/// <summary>
	/// A sound effect while it plays: started on AudioManager, stopped through this handle.
	/// </summary>
	public class SoundEffect
	{
		private readonly SE se;

		public SoundEffect(SE se, bool loop)
		{
			this.se = se;
			AudioManager.Instance.PlaySE(se, loop);
		}

		public void Stop()
		{
			AudioManager.Instance.StopSE(se);
		}
	}
}
