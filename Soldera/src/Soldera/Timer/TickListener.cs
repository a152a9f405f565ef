namespace SOLDERA.Timer {
	/// <summary>
	/// Countdown tick event listener.
	/// </summary>
	public delegate void TickListener(Countdown countdown);
}
