/// <summary>
/// The player's progress as it goes to and comes from a cloud save. Splash fills it from the prefs
/// and PlayServiceExample writes it into a snapshot or back into the prefs.
/// </summary>
public static class CloudVariables {

	public static int XP;
	public static int Coins;
	public static int Total_KM;
	public static float Total_Seconds;
	public static int Level;

	public static int City_1_Level, City_2_Level, City_3_Level, City_4_Level, City_5_Level, City_6_Level;

	public static int Car_1_Status, Car_2_Status, Car_3_Status, Car_4_Status, Car_5_Status, Car_6_Status,
		Car_7_Status, Car_8_Status, Car_9_Status;

	public static int Bus_1_Status, Bus_2_Status, Bus_3_Status, Bus_4_Status, Bus_5_Status;
}
