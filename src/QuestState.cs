/// <summary>
/// A quest's state. Nothing ever sets a "not started" state: a quest stays at default(QuestState)
/// until ActivateQuest, and the scripts test that start under four names (Inactive, NotStarted,
/// Locked, Available). So those four are aliases of the default 0, and each test means "not
/// activated yet".
/// </summary>
public enum QuestState {
	Inactive = 0,
	NotStarted = 0,
	Locked = 0,
	Available = 0,
	InProgress,
	Complete,
	CannotComplete
}
