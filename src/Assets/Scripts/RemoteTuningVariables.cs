
// The game's remote-tuning values: LevelSelection reads testBool to pick the delay before the map scrolls.
public static class RemoteTuningVariables
{
	public static bool testBool;
}
