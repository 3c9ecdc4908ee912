/// <summary>
/// Nine values, Jackpot through GetCostume, numbered 0 to 8 in order.
/// </summary>
public enum EventPopUpType {
	Jackpot,
	GetPuzzle,
	LevelUp,
	GetJellyBean,
	JackpotChance,
	TimesUp,
	GetOneStamp,
	GetStampCard,
	GetCostume
}
