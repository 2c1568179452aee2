public static class StaticStore {
	
	// The input mode chosen before the game starts: one of FreqOriginScript's MOUSECONTROL,
	// SINGCONTROL or SPACECONTROL.
	public static int SelectedMethod;
	
}
