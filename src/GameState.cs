/// <summary>
/// The states of GameManager; each name must match its handlers (NAME_Enter, _Tick, _Exit).
/// </summary>
public enum GameState {
	LookToStart,
	WelcomeToMars,
	HowToPlay,
	ReadyToStart,
	Intro,
	CheckCrashedLander,
	FindCuriosity,
	FixCuriosity,
	CuriosityFixed,
	FindLander02,
	DriveRover,
	RoverFindLander02,
	GoHome,
	Free,
	FreeMode
}
