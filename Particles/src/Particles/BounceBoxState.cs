/*
 * Lifecycle states a BounceBox reports: StartBalls sets Running, StopBalls sets Paused, ClearBalls
 * sets Reset.
 */
namespace Particles{
public enum BounceBoxState{
	Reset = 0,
	Initialised = 1,
	Running = 2,
	Paused = 3
}
}
