/// <summary>
/// States of the daily reward popup, kept in maingame.dailyrewardstate; the world reward popup
/// reuses the open state once it has grown in.
/// </summary>
public class dailyreward
{
	public enum gamestateenum
	{
		dailyrewardstatecountdown = 0,
		dailyrewardstatecountup = 1,
		// Waits for the button, which opens the chest.
		dailyrewardstateopen = 2,
		dailyrewardstatechestopen = 3,
		dailyrewardstateexpand = 4,
		// Rewards shown; the button closes the popup.
		dailyrewardstateconsecutivedays = 5
	}
}
